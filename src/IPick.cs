/// <summary>
/// Receives its math: weighted lists per pick level, plus a second array.
/// </summary>
public interface IPick
{
	void SetMath(RandomMgr.SWeightedList[][] pickLevelVals, RandomMgr.SWeightedList[] pickLevelPoop);
}
