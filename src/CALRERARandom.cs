using UnityEngine;
using System; // for convert


// Implementation of three-sequence combined shift lf shift  from the landing accelerator page

public class CALRERARandom  {
	
	uint[] seeds;
	
	public CALRERARandom () {
		seeds = new uint[3];
		seeds[0] = 0;
		seeds[1] = 0;
		seeds[2] = 0;   

		// Initialize the seeds to a completely arbitrary value
		seeds[0] = 0xdead0892;
		seeds[1] = 0xa4bc7d;
		seeds[2] = 0x10623a4;  	

		InitSeedsFromString(SystemInfo.deviceUniqueIdentifier);
	}
	public void InitSeedsFromString(string seedString) {
		if (Application.isEditor) return;// predictable in editor...
		
		bool isDec = true;
		bool isHex = true;
		foreach(char c in seedString) {
			char upper = Char.ToUpper(c);
			if (!Char.IsDigit(upper)) {
				isDec = false;
			} 
			if (!Char.IsLetterOrDigit(upper)) {
				isHex = false;
				isDec = false;
			} 
			if (Char.IsLetter(upper)) {
				if (upper>'F') {
					isHex = false;
				}
			}
		}
		
		if (isDec || isHex) {
			ulong combinedSeed64 = 0;
			for(int i = 0; i < seedString.Length; )
			{
			
				string cStr = string.Empty + seedString[i];
				
				if (isDec) {
					int newSeedNibble = Convert.ToInt32(cStr, 10);
				
					combinedSeed64 |=(ulong)newSeedNibble;
					
					combinedSeed64 <<= 4;
	
					i++;
				} else {
					if (i + 1 < seedString.Length) {
						cStr += seedString[i+1];
					}
					int newSeedNibble = Convert.ToInt32(cStr, 16);
				
					combinedSeed64 |=(ulong)newSeedNibble;
				
					combinedSeed64 <<= 8;
	
					i+=2;
				}
				
			}
			seeds[0] = (uint)((combinedSeed64 >> 23) & 0xffffffff);
			seeds[1] = (uint)((combinedSeed64 >> 1)  & 0xffffffff);
			seeds[2] = (uint)((combinedSeed64 >> 34) & 0xffffffff);
		}
	}
	public void InitSeeds(uint seed1, uint seed2, uint seed3) {
		if (seed1 != 0) seeds[0] = seed1;
		if (seed2 != 0) seeds[1] = seed2;
		if (seed3 != 0) seeds[2] = seed3;
	}

	public uint[] Seeds {
		get {
			return seeds;
		}
	}
	

	/* The actual random number generator. */
	public uint GetRand() {

		uint z = seeds[0];
		uint b = seeds[1];
		uint c = seeds[2];
	
		// Three-component combined shift register, taken from example.
		b ^= (b << 17) & 0xfffe0000;
		b ^= (b >> 15) & 0x0001ffff;
		c ^= (c << 18) & 0xfffc0000;
		c &= 0x7fffffff;
		c ^= (c >> 13) & 0x0007ffff;
	
		// Linear congruent part from the example, plus the offset sequence
		z = 69069 * z + 23606797;
		seeds[0] = z;
		seeds[1] = b;
		seeds[2] = c;
	
		return (z + b + c);
	}
	
/* Given a range of low..high, return a psuedo random number in that range.	*/
	public int Range( int low, int high )
	{
		int range = high - low;
		if (range > 0) {		
			int n = (int)((long)GetRand() % range);
			return n + low;
		}
		return low;
	}
	
}
