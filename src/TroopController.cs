/*
 * Moves this object along its local z at a constant speed for m_moveTime seconds while playing
 * run, then plays attack2 once. The defaults give -15 / 4.5 ≈ -3.33 units per second, so the
 * object moves backward.
 */
using UnityEngine;

public class TroopController : MonoBehaviour {

    public float m_moveDist = -15f;
    public float m_moveTime = 4.5f;

    private float m_tickedTime;
    private float m_speed;
    private bool m_shoot;

	// Use this for initialization
	void Start () {
        m_speed = m_moveDist / m_moveTime;
        PlayAnimation("run");
	}
	
	// Update is called once per frame
	void Update () {

        m_tickedTime += Time.deltaTime;
        if (m_tickedTime < m_moveTime)
        {
            gameObject.transform.Translate(0f, 0f, m_speed * Time.deltaTime);
        }
        else
        {
            if (!m_shoot)
            {
                PlayAnimation("attack2");
                m_shoot = true;
            }
        }
	}


    /// <summary>
    /// Plays the clip on each child Animation that has it; the indexer returns null where the clip
    /// is absent.
    /// </summary>
    void PlayAnimation(string anim)
    {
        Animation[] aniArray = gameObject.GetComponentsInChildren<Animation>();
        int nCount = aniArray.Length;
        for (int i = 0; i < nCount; ++i)
        {
            if (aniArray[i][anim] != null)
            {
                aniArray[i].Play(anim);
            }
        }
    }
}
