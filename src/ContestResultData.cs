[System.Serializable]
public class ContestResultData {
	/// <summary>
	/// New results start with a best score of 100, not zero.
	/// </summary>
	public ScInt    bestScore = 100;
	public bool    winBoss;
	public bool    entered;		//배경지역에 진입을 한 적이 있으면 true.
}
