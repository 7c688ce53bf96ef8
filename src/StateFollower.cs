/*
 * Ties the active state of a set of GameObjects to this component: enabling it activates every
 * follower, and disabling it deactivates every one.
 */
using UnityEngine;

public class StateFollower : MonoBehaviour 
{
    /// <summary>
    /// A null array is skipped.
    /// </summary>
    public GameObject[] m_kFollowers;

    void OnEnable() 
    {
        if (m_kFollowers != null)
        {
            foreach (GameObject kGo in m_kFollowers)
            {
                kGo.SetActive(true);
            }            
        }           
    }

    void OnDisable()
    {
        if (m_kFollowers != null)
        {
            foreach (GameObject kGo in m_kFollowers)
            {
                kGo.SetActive(false);
            }      
        }              
    }
}
