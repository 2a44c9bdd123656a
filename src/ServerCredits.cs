/*
 * Displays a server credit award. DoServerCreditAward shows the text in two TextMesh objects,
 * enables a dedicated camera and optionally particles, and stops the particles three seconds
 * before the end. It then hides everything and clears the text.
 */
using UnityEngine;
using System.Collections;

public class ServerCredits : MonoBehaviour {

	public  TextMesh 		tm;
	public  TextMesh 		tmShadow;
	public  Camera			serverCamera;
	public	ParticleSystem 	particles;

	// Use this for initialization
	void Start () 
	{
		SetText();
		ShowCameraAndParticles(false,true);
	}
	
	void SetText(string str = "")
	{
		if(tm != null)
		{
			tm.text = tmShadow.text = str;
		}
	}
	
	void ShowCameraAndParticles(bool enab = false, bool withParticles=true)
	{
		serverCamera.enabled = enab;
		if(enab)
		{
			if(withParticles)
			{
				particles.Play();
			}
		}
		else
			particles.Stop();
	}
	
	public void DoServerCreditAward(string awardStr, float awardTime=8.0f, bool withParticles=true)
	{
		StartCoroutine(ServerCreditAwardRoutine(awardStr,awardTime,withParticles));
	}
	
	IEnumerator ServerCreditAwardRoutine(string aStr, float awardTime=8.0f, bool withParticles=true)
	{
		SetText(aStr);
		ShowCameraAndParticles(true,withParticles);
		// With the default 8 seconds, particles run for 5 seconds and the text stays 3 more.
		yield return new WaitForSeconds(awardTime - 3.0f);
		particles.Stop();
		yield return new WaitForSeconds(3.0f);
		ShowCameraAndParticles(false,true);
		SetText();
		
	}
}
