using UnityEngine;

public class ImposterPlayState
{
    /// <summary>
    /// 角色名。
    /// </summary>
    public string m_playerName;

    // 角色的包围盒。
    public Bounds m_worldBound;

    /// <summary>
    /// 随机播放一帧动画之后，从几帧之后才允许切换动作
    /// </summary>
    public int m_frameToSkip;
}
