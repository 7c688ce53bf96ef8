/*
 * Shows a short text at a given panel position, styled by nType. The GameObject is destroyed by a
 * one-second Invoke or after 120 Update frames, whichever comes first.
 */
using UnityEngine;

public class UISmallMessage : MonoBehaviour
{
  public TweenPosition m_kTwnNormal;
  public UILabel m_kLabContent;
  public GameObject m_kPanel;
	
  private float time = 0;
     public void SetData(string strContent, Vector2 vec, int nType)
  {
    m_kLabContent.text = strContent;

    m_kPanel.transform.localPosition = new Vector3(vec.x, vec.y, gameObject.transform.localPosition.z);
    gameObject.SetActive(true);

    // nType 0 gives smaller amber text; any other value gives larger red text. Both branches reset
    // the tween so it replays from the start.
    if (nType == 0)
    {
      m_kLabContent.transform.localScale = new Vector3(20f,20f,1f);
      m_kLabContent.color = new Color(255f/255f, 194f/255f, 64f/255f);
      m_kTwnNormal.Reset();
      m_kTwnNormal.Play(true);
    }
    else
    {
      m_kLabContent.transform.localScale = new Vector3(24f,24f,1f);
      m_kLabContent.color = new Color(255f/255f, 0f/255f, 34f/255f);
      m_kTwnNormal.Reset();
      m_kTwnNormal.Play(true);


    }
    Invoke ("OnClose",1f);
  }
     void OnClose()
  {
    Destroy(gameObject);
  
  }
     void Update()
     {
       // This counts frames, not seconds: at 60 fps the limit is two seconds, so the one-second
       // Invoke normally closes first.
       time ++;
       
       if(time > 120)
       {
         time = 0;
         OnClose ();
  }
}}
