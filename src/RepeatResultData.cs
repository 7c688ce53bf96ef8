using System.Collections.Generic;

//重复战斗资源数据。
public class RepeatResultResource
{
    //资源类型
    public int m_nResourceType;

    //资源子类型1
    public int m_nResourceSubType1;

    //资源子类型2
    public int m_nResourceSubType2;

    //资源子类型3
    public int m_nResourceSubType3;

    //资源数量
    public int m_nResourceNum;
}

//单次重复战斗奖励数据。
public class RepeatResultData
{
    //资源列表。
    public List<RepeatResultResource> m_kListResource = new List<RepeatResultResource>();

    //卡牌列表。
    public List<Card> m_kListCard = new List<Card>();

    //武器列表。
    public List<MagicWeapon> m_kListWeapon = new List<MagicWeapon>();
}
