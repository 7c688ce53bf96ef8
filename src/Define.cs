/*
 * Declares two plain data holders with public fields and no behavior: one for a player entry with
 * an id, name and integer lists, and one for a positioned entry with ranges, a round count,
 * display flags and model or effect name strings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using ProtoBuf;

public class PlayerInfo
{
    public PlayerInfo() { }
    public int id;
    public string name;
    public int zhanli;
    public List<int> csvids;
}

public class EquipInfo
{
    public EquipInfo() { }
    public int id;
    public int csvid;
    public float triggerRange;
    public float effectRange;
    public int lifeRound;
    public Vector3 position;
    public bool visible;
    public bool showTrapZi;
    public bool showTrapPrompt;
    public int circleType;
    public string model;
    public string modelTriggerFx;
    public string modelLastedFx;
    public string troopTriggerFx;
    public string troopLastedFx;
}
