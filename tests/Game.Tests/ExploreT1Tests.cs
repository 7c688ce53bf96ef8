using System;
using System.Collections.Generic;
using sanguoprotocol;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

[Collection("Game")]
public class ExploreT1Tests
{
    GameRun m_kRun;
    ITestOutputHelper m_kOut;
    public ExploreT1Tests(GameRun kRun, ITestOutputHelper kOut) { m_kRun = kRun; m_kOut = kOut; }

    [Fact]
    public void Explore()
    {
        StartData.Login(m_kRun);
        GameObject kAvatar = (GameObject)Resources.Load("Char/City_Avatar1");
        PanelAssets.Give<UIPlayerNameBarMgr>("UI/UI_PlayerNameBar_Prefab", delegate(UIPlayerNameBarMgr k) { PanelAssets.Fill(k.m_kItem.AddComponent<UIPlayerNameBarItem>()); });
        Animation kAnim = PanelAssets.Give<CityAvatarStandIn>("Char/City_Avatar1").gameObject.AddComponent<Animation>();
        kAnim.AddClip(new AnimationClip(), "idle0");
        kAnim.AddClip(new AnimationClip(), "run");
        m_kOut.WriteLine("start city");
        GameObject kCity = new GameObject("City");
        kCity.AddComponent<City>();
        m_kRun.Frames(60);
        m_kOut.WriteLine("remote: " + UnityEngine.Object.FindObjectsOfType(typeof(RemoteCityPlayer)).Length + " me " + UnityEngine.Object.FindObjectsOfType(typeof(CityPlayer)).Length);
        UnityEngine.Object.Destroy(kCity);
    }
}

public class CityAvatarStandIn : MonoBehaviour { }
