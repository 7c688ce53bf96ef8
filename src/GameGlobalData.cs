using UnityEngine;

/// <summary>
/// What the client keeps about the player between scenes: where the player is (login, city or
/// battle, with the scene's id), the position in the city, whether the player walks a found path,
/// the maps last loaded and the campaign level last chosen.
/// </summary>
public class GameGlobalData : Singleton<GameGlobalData>
{
    public class PlayerLocation
    {
        public ELocationType m_eType = ELocationType.LT_LoginScene;
        public int m_nID = 0;
    }

    private PlayerLocation m_kLocation = new PlayerLocation();
    private Vector3 m_kPlayerPos = Vector3.zero;
    private bool m_bFindPath = false;
    private int m_nLastCityMapID = 0;
    private int m_nLastMapID = 0;
    private int m_nSelectedLevel = 0;

    public void SetPlayerLocation(ELocationType eType, int nID)
    {
        m_kLocation.m_eType = eType;
        m_kLocation.m_nID = nID;
    }

    public PlayerLocation GetPlayerLocation()
    {
        return m_kLocation;
    }

    public void SetPlayerPos(Vector3 kPos)
    {
        m_kPlayerPos = kPos;
    }

    public Vector3 GetPlayerPos()
    {
        return m_kPlayerPos;
    }

    public void SetFindPathState(bool bFindPath)
    {
        m_bFindPath = bFindPath;
    }

    public bool GetFindPathState()
    {
        return m_bFindPath;
    }

    public void SetLastCityMapID(int nMapID)
    {
        m_nLastCityMapID = nMapID;
    }

    public void SetLastMapID(int nMapID)
    {
        m_nLastMapID = nMapID;
    }

    public int GetLastMapID()
    {
        return m_nLastMapID;
    }

    public void SetSelectedLevel(int nLevelID)
    {
        m_nSelectedLevel = nLevelID;
    }

    public int GetSelectedLevel()
    {
        return m_nSelectedLevel;
    }
}
