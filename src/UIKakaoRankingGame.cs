/*
 * Ranked-player row whose Fill sets its SDK name, game name and power labels from the arguments.
 */
using UnityEngine;

public class UIKakaoRankingGame : MonoBehaviour 
{
	public UITexture m_kHead;
	public UILabel m_kSdkName;
	public UILabel m_kGameName;
	public UILabel m_kZhanli;
	
	public void Fill(string headPath, string sdkname, string gamename, int nzhanli)
	{
		m_kSdkName.text = sdkname;
		m_kGameName.text = gamename;
		m_kZhanli.text = nzhanli.ToString();
	}
}
