/*
 * Drives the client's magic weapon, weapon material and war equipment systems against a scripted
 * server inside a running game. Each test logs in, then either pushes server messages or calls the
 * client's request methods. It then steps frames until the expected state or outgoing message
 * appears, and asserts on abilities, table lookups and panel text. Helpers build weapon records,
 * push bare GameEvent answers and read back the int parameters of the client's latest message, so
 * one test can check both the request and the handling of its reply. Shared state is put back in
 * finally blocks so that later tests in the collection start from the same point.
 */
using System.Collections.Generic;
using sanguoprotocol;
using Xunit;

/// <summary>
/// Magic weapons and war equipment: the weapons the server sends, a weapon put on a
/// troop and what it adds to its commander, upgrade, forging, enhancement, decompose, smelting and
/// lock as SYSMagicWeapon asks for them and takes in the answers, and the war equipment opened and
/// upgraded through SYSBuduiSystem and SYSEquipmentSystem.
/// </summary>
[Collection("Game")]
public class WeaponTests
{
    /// <summary>
    /// The game run shared by the "Game" collection; it scripts the server side and records what
    /// the client sends.
    /// </summary>
    GameRun m_kRun;

    /// <summary>
    /// xUnit makes a new instance for each test, so the wait overlay asset is given again before
    /// every test.
    /// </summary>
    public WeaponTests(GameRun kRun)
    {
        m_kRun = kRun;
        PanelAssets.GiveWaitOverlay();
    }

    /// <summary>
    /// Reads Instance() on every use rather than keeping one reference across tests.
    /// </summary>
    static SYSMagicWeapon Weapons
    {
        get { return SYSMagicWeapon.Instance(); }
    }

    /// <summary>
    /// Only the out value is returned; the card system call's own return value is not checked, so
    /// an unknown guid is not reported here.
    /// </summary>
    static int Ability(int nGuid, ECardAbility eAbility)
    {
        int nAbility;
        SYSCardSystem.Instance().GetCardAbility(nGuid, null, eAbility, out nAbility);
        return nAbility;
    }

    /// <summary>
    /// Builds one weapon record in the form the server sends it. The arrays are copied into new
    /// lists, so the array literals at each call site are not shared. arrUltra and arrExps pair
    /// slot by slot, and every weapon here leaves the third slot at 0.
    /// </summary>
    static OneMagicWeapon Weapon(int nGuid, int nCsvId, int nFormula, int[] arrBase, int[] arrUltra, int[] arrExps, int nEnhance)
    {
        OneMagicWeapon kWeapon = new OneMagicWeapon();
        kWeapon.guid = nGuid;
        kWeapon.csvID = nCsvId;
        kWeapon.formulaID = nFormula;
        kWeapon.baseAttrs = new List<int>(arrBase);
        kWeapon.ultraAttrs = new List<int>(arrUltra);
        kWeapon.ultraExps = new List<int>(arrExps);
        kWeapon.enhanceLev = nEnhance;
        return kWeapon;
    }

    /// <summary>
    /// The server's whole list of weapons: a Blue Blade (101: a knife, quality 3) with wuli 10,
    /// zhili 5, bingli 3, the passive Fury (100 experience) and the attribute Edge (50), enhanced
    /// once; a Plain Sword (102, any kind, quality 2) with nothing more; and a Long Bow (103).
    /// </summary>
    void PushWeapons()
    {
        SCDataMagicWeapons kWeapons = new SCDataMagicWeapons();
        // Table row 1, formula 0 (not recast) and enhancement 1; the later tests read its two
        // experience values as level 2 each.
        kWeapons.weapons.Add(Weapon(101, 1, 0, new int[] { 10, 5, 3 }, new int[] { 71, 72, 0 }, new int[] { 100, 50, 0 }, 1));
        kWeapons.weapons.Add(Weapon(102, 2, 0, new int[] { 4, 4, 4 }, new int[] { 0, 0, 0 }, new int[] { 0, 0, 0 }, 0));
        kWeapons.weapons.Add(Weapon(103, 3, 0, new int[] { 2, 2, 2 }, new int[] { 0, 0, 0 }, new int[] { 0, 0, 0 }, 0));
        // The flag is read before the push, so the wait below ends only once the client has taken
        // in this list, whatever value the flag held before.
        int nFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_MagicWeapon);
        m_kRun.Server.Push((int)ProtocolType.SC_MWEAPON_SYNC_WEAPON, kWeapons);
        Assert.True(m_kRun.RunUntil(() => PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_MagicWeapon) != nFlag));
    }

    /// <summary>
    /// As the start left it: no weapon, no weapon on a troop.
    /// </summary>
    void RestoreStart()
    {
        int nFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_MagicWeapon);
        // An empty list replaces the whole weapon list, which also clears the weapon from the card
        // that wore it.
        m_kRun.Server.Push((int)ProtocolType.SC_MWEAPON_SYNC_WEAPON, new SCDataMagicWeapons());
        // Unlike PushWeapons, the wait is not asserted here, so a restore inside finally does not
        // throw and hide the test's own failure.
        m_kRun.RunUntil(() => PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_MagicWeapon) != nFlag);
        // Equipping changes troop 0, so the starting troops are pushed back as well.
        PlayerStart.Restore(m_kRun, ProtocolType.SC_TROOPS);
    }

    /// <summary>
    /// The event type is left unset, so these answers are told apart by protocol type alone.
    /// uintparam is filled only when an array is given; a null leaves it as the new event has it.
    /// </summary>
    void PushEvent(ProtocolType eType, int[] arrInts, uint[] arrUints)
    {
        GameEvent kEvent = new GameEvent();
        kEvent.intparam = new List<int>(arrInts);
        if (arrUints != null)
        {
            kEvent.uintparam = new List<uint>(arrUints);
        }
        m_kRun.Server.Push((int)eType, kEvent);
    }

    /// <summary>
    /// Call this with the count taken before the request. It waits until exactly one more message
    /// of this type has arrived and returns the ints of the last one. If the client sends nothing,
    /// the wait times out and the assert fails.
    /// </summary>
    List<int> Sent(ProtocolType eType, int nBefore)
    {
        Assert.True(m_kRun.RunUntil(() => m_kRun.ReceivedCount(eType) == nBefore + 1));
        List<GameEvent> kSent = m_kRun.Received<GameEvent>(eType);
        return kSent[kSent.Count - 1].intparam;
    }

    [Fact]
    public void AWeaponPutOnATroopAddsItsAttributesAndSkillsToTheCommander()
    {
        m_kRun.Login();
        PushWeapons();
        try
        {
            Assert.Equal(3, Weapons.GetMagicWeaponList().Count);
            Assert.Equal("Blue Blade", Weapons.GetMagicWeapon(101).GetName());
            Assert.Equal(-1, Weapons.GetMagicWeaponPosition(101));
            // Card 1's starting power: (94 + 73 + 84) x 2 = 502, twice the sum of its three stats.
            Assert.Equal(502, Ability(1, ECardAbility.CA_Zhanli));
            int nSent = m_kRun.ReceivedCount(ProtocolType.CS_TROOPS_MWEAPON_EUIP);

            // The equip shows on card 1 only after the wait below, not at once, because it comes
            // back through the server.
            Weapons.EquipWeapon(0, 101);

            Assert.Equal(new List<int> { 0, 101 }, Sent(ProtocolType.CS_TROOPS_MWEAPON_EUIP, nSent));
            Assert.True(m_kRun.RunUntil(() => Weapons.GetCardEquipedWeapon(1) == 101));
            m_kRun.Frames(2);
            Assert.Equal(0, Weapons.GetMagicWeaponPosition(101));
            Assert.Same(Weapons.GetMagicWeapon(101), SYSCardSystem.Instance().FindOneWeapon(1));
            // wuli 10 and the knife's enhancement 3; zhili 5 and 1; bingli 3
            Assert.Equal(94 + 13, Ability(1, ECardAbility.CA_Wuli));
            Assert.Equal(73 + 6, Ability(1, ECardAbility.CA_Zhili));
            Assert.Equal(84 + 3, Ability(1, ECardAbility.CA_Bingli));
            // Fury at level 2 (20) and Edge at level 2 (10) add to the combat power
            Assert.Equal(30, Weapons.GetWeaponSkillZhanli(Weapons.GetMagicWeapon(101)));
            // 107 + 79 + 87 = 273, and 273 x 2 = 546; adding 30 for the weapon's skills gives 576.
            Assert.Equal((107 + 79 + 87) * 2 + 30, Ability(1, ECardAbility.CA_Zhanli));
            // the weapon's own power: (13 + 6 + 3) x 2 and its skills
            Assert.Equal(74f, Weapons.GetWeaponZhanli(SYSCardSystem.Instance().FindOneCard(1), Weapons.GetMagicWeapon(101)));

            int nOff = m_kRun.ReceivedCount(ProtocolType.CS_TROOPS_MWEAPON_EUIP);
            // Taking the weapon off sends only the troop index.
            Weapons.DequipWeapon(0);
            Assert.Equal(new List<int> { 0 }, Sent(ProtocolType.CS_TROOPS_MWEAPON_EUIP, nOff));
        }
        finally
        {
            RestoreStart();
        }
        // This check sits after finally, so it runs only if the body passed. It shows that
        // emptying the weapon list takes the bonus off card 1 again.
        Assert.Equal(502, Ability(1, ECardAbility.CA_Zhanli));
    }

    [Fact]
    public void LevelsCostsKindsAndFormulasFollowTheWeaponTables()
    {
        m_kRun.Login();
        PushWeapons();
        try
        {
            MagicWeapon kBlade = Weapons.GetMagicWeapon(101);
            int[] arrLevels;
            // Each level is read from its slot's experience in the weapon table: 100 and 50 both
            // give level 2, and the empty slot gives 0.
            Assert.True(Weapons.CalcWeaponAttrLev(kBlade, out arrLevels));
            Assert.Equal(new int[] { 2, 2, 0 }, arrLevels);
            // a passive stops at its weapon's three levels, an attribute at five
            Assert.True(Weapons.CalcWeaponAttrLev(1, new int[] { 71, 72, 0 }, new int[] { 5000, 5000, 0 }, out arrLevels));
            Assert.Equal(new int[] { 3, 5, 0 }, arrLevels);
            // Table row 99 is not in the table, so no levels can be worked out.
            Assert.False(Weapons.CalcWeaponAttrLev(99, new int[] { 71, 0, 0 }, new int[] { 0, 0, 0 }, out arrLevels));
            CSVMagicWeapon.Item kBladeRow = CSVMagicWeapon.Instance().GetItem(1);
            // For row 1, type 71 can level up at 100 experience but not at 300, and the invalid
            // type cannot level up at all.
            Assert.True(Weapons.CanLevelUp(kBladeRow, 71, 100));
            Assert.False(Weapons.CanLevelUp(kBladeRow, 71, 300));
            Assert.False(Weapons.CanLevelUp(kBladeRow, MagicWeapon.MW_INVALID_ATTR_TYPE, 0));

            // eaten: each attribute's experience and the quality's 400; a weapon without any: 200
            Assert.Equal(950, Weapons.CalcWeaponTotalExp(kBlade));
            Assert.Equal(200, Weapons.CalcWeaponTotalExp(Weapons.GetMagicWeapon(102)));
            // The soul cost is summed weapon by weapon: 4000 for the blade and 2000 for the sword.
            Assert.Equal(4000 + 2000, Weapons.CalcUpgradeCostSoul(new List<MagicWeapon> { kBlade, Weapons.GetMagicWeapon(102) }));
            Assert.Equal(10000000, Weapons.CalcQualityCostSoul(9));
            // With true the experience doubles; the one-argument call leaves it unchanged.
            Assert.Equal(200, Weapons.CalcVipUpgradeExp(100, true));
            Assert.Equal(100, Weapons.CalcVipUpgradeExp(100));

            // a knife fits a knife card; a weapon of any kind fits all
            Assert.True(Weapons.CanCardEquipWeapon(new int[] { 1, 2 }, 101));
            Assert.False(Weapons.CanCardEquipWeapon(new int[] { 3, 4 }, 101));
            Assert.True(Weapons.CanCardEquipWeapon(new int[] { 3 }, 102));
            Assert.False(Weapons.CanCardEquipWeapon(new int[] { 1 }, 999));

            // the blade's stats stand at the top of its kind's ranges (its tip shows them so),
            // and its forging material is named as rewards name it
            int nWuliMax, nZhiliMax, nBingliMax;
            // The row's loot table gives the maximum for each of the three stats through the out
            // parameters.
            Weapons.GetBaseAttrMax(kBladeRow.nAttrLootID, out nWuliMax, out nZhiliMax, out nBingliMax);
            Assert.Equal(new int[] { 10, 5, 3 }, new int[] { nWuliMax, nZhiliMax, nBingliMax });
            Assert.Equal("Iron Ore", SYSInfoSystem.Instance().GetResourceName(ERewardType.RT_WeaponItem, CSVMagicWeaponFormula.Instance().GetItem(1).nMaterialType));

            // an unforged blade can take the first level of either line; Zhao Yun gains 12.9 from
            // the Dragon Blade, no other card does
            List<int> kFormulas = new List<int>();
            foreach (CSVMagicWeaponFormula.Item kItem in Weapons.GetMatchFormulas(101))
            {
                kFormulas.Add(kItem.id);
            }
            Assert.Equal(new List<int> { 1, 3 }, kFormulas);
            float fAttr;
            int nType, nLevel;
            // Only this pair of arguments yields a bonus; changing either one, as in the two calls
            // below, gives false.
            Assert.True(Weapons.GetAddAttrsWithOutEnhance(1, 1, out fAttr, out nType, out nLevel));
            Assert.Equal(12.9f, fAttr);
            Assert.Equal(71, nType);
            Assert.False(Weapons.GetAddAttrsWithOutEnhance(2, 1, out fAttr, out nType, out nLevel));
            Assert.False(Weapons.GetAddAttrsWithOutEnhance(1, 0, out fAttr, out nType, out nLevel));

            // smelting trades enhancement levels only toward the weaker weapon; its cost is
            // paid with the player's one scroll (100) and diamonds for the rest
            int nLeft, nRight;
            Weapons.MagicWeaponSmriti(Weapons.GetMagicWeapon(102), kBlade, out nLeft, out nRight);
            Assert.Equal(0, nLeft);
            Assert.Equal(1, nRight);
            Weapons.MagicWeaponSmriti(kBlade, Weapons.GetMagicWeapon(102), out nLeft, out nRight);
            Assert.Equal(0, nLeft);
            Assert.Equal(0, nRight);
            int nScrolls, nDiamonds;
            Weapons.GetWeaponSmritiCost(1, out nScrolls, out nDiamonds);
            Assert.Equal(1, nScrolls);
            Assert.Equal(150, nDiamonds);
            Weapons.GetWeaponSmritiCost(2, out nScrolls, out nDiamonds);
            Assert.Equal(1, nScrolls);
            Assert.Equal(0, nDiamonds);
        }
        finally
        {
            RestoreStart();
        }
    }

    [Fact]
    public void TheWeaponTipDescribesTheWeaponOrItsRecastForm()
    {
        m_kRun.Login();
        // Weapon 104 uses table row 1 with formula 1, so it stands for a blade already recast; 102
        // is not recast.
        SCDataMagicWeapons kWeapons = new SCDataMagicWeapons();
        kWeapons.weapons.Add(Weapon(102, 2, 0, new int[] { 4, 4, 4 }, new int[] { 0, 0, 0 }, new int[] { 0, 0, 0 }, 0));
        kWeapons.weapons.Add(Weapon(104, 1, 1, new int[] { 10, 5, 3 }, new int[] { 0, 0, 0 }, new int[] { 0, 0, 0 }, 0));
        m_kRun.Server.Push((int)ProtocolType.SC_MWEAPON_SYNC_WEAPON, kWeapons);
        // Disposed in finally rather than through using, so the given assets last for both tips
        // and are removed before the weapons are restored.
        GivenAssets kAssets = new GivenAssets();
        try
        {
            Assert.True(m_kRun.RunUntil(() => Weapons.GetMagicWeapon(104) != null));
            kAssets.Give<UIMagicWeapon>("UI/UIWeaponIconPrefab");
            // The detail prefab gets three ultra-attribute items made under it before the tip uses
            // it.
            kAssets.Give<UIWeaponSelectDetail>("UI/UI_Weapon_Tip_Prefab", delegate(UIWeaponSelectDetail k) { k.m_kUltraAttrItemList.AddRange(PanelAssets.Children<UIWeaponUltarArrItem>(k, 3)); });
            UITuituWeaponTip kTip = PanelAssets.Open<UITuituWeaponTip>();
            kTip.SetData(Weapons.GetMagicWeapon(102));
            // The detail is found once, so the second SetData must refresh these same labels.
            UIWeaponSelectDetail kDetail = kTip.GetComponentInChildren<UIWeaponSelectDetail>();
            Assert.Equal("A plain sword any general can wield.", kDetail.m_kLabDetail.text);
            // a blade recast as the Dragon Blade tells of its recast form
            kTip.SetData(Weapons.GetMagicWeapon(104));
            Assert.Equal("The blade reforged for Zhao Yun.", kDetail.m_kLabDetail.text);
            UnityEngine.Object.Destroy(kTip.gameObject);

            // the small weapon tip of a blade without passive skills still tells its recast bonus
            UITipWeapon kSmallTip = PanelAssets.Open<UITipWeapon>(delegate(UITipWeapon k)
            {
                foreach (UISprite kStar in PanelAssets.Children<UISprite>(k, 5))
                {
                    k.m_kStarList.Add(kStar.gameObject);
                }
                k.m_kSkillName.AddRange(PanelAssets.Children<UILabel>(k, 3));
            });
            kSmallTip.SetTipWeapon(Weapons.GetMagicWeapon(104));
            Assert.True(kSmallTip.m_kExclusiveObj.activeSelf);
            // The text opens with a colour tag around the card's name, so StartsWith checks the
            // markup exactly as shown.
            Assert.StartsWith("[ffe07a]Zhao Yun:[-]", kSmallTip.m_kLabelkExclusive.text);
            UnityEngine.Object.Destroy(kSmallTip.gameObject);
        }
        finally
        {
            kAssets.Dispose();
            RestoreStart();
        }
    }

    [Fact]
    public void UpgradeForgeEnhanceDecomposeAndLockTakeTheServersAnswers()
    {
        m_kRun.Login();
        PushWeapons();
        try
        {
            // nothing to eat, or no weapon: nothing is sent
            int nSent = m_kRun.ReceivedCount(ProtocolType.CS_MWEAPON_UPGRADE);
            Weapons.Upgrade(101, 0, new List<int>());
            Weapons.Upgrade(0, 0, new List<int> { 102 });
            Weapons.Upgrade(101, 0, new List<int> { 102 });
            // Only the third call sends a message. Its ints are 0, the weapon and the weapon it
            // eats, the same order the server's answer uses below.
            Assert.Equal(new List<int> { 0, 101, 102 }, Sent(ProtocolType.CS_MWEAPON_UPGRADE, nSent));
            // the server's answer: the blade's new experience, the sword eaten
            PushEvent(ProtocolType.SC_MWEAPON_UPGRADE, new int[] { 0, 101, 102 }, new uint[] { 300, 150, 0 });
            Assert.True(m_kRun.RunUntil(() => Weapons.GetMagicWeapon(102) == null));
            int[] arrLevels;
            Weapons.CalcWeaponAttrLev(Weapons.GetMagicWeapon(101), out arrLevels);
            // The answer's experience of 300 and 150 now reads as levels 3 and 3.
            Assert.Equal(new int[] { 3, 3, 0 }, arrLevels);
            // an answer short of the experience of every slot changes nothing
            PushEvent(ProtocolType.SC_MWEAPON_UPGRADE, new int[] { 0, 101, 103 }, new uint[] { 0 });
            // Frames are stepped before this negative check so the client has had time to act on
            // the short answer.
            m_kRun.Frames(5);
            Assert.NotNull(Weapons.GetMagicWeapon(103));

            nSent = m_kRun.ReceivedCount(ProtocolType.CS_MWEAPON_RECAST);
            Weapons.Recast(101, 1);
            Assert.Equal(new List<int> { 101, 1 }, Sent(ProtocolType.CS_MWEAPON_RECAST, nSent));
            PushEvent(ProtocolType.SC_MWEAPON_RECAST, new int[] { 101, 1, 0 }, null);
            Assert.True(m_kRun.RunUntil(() => Weapons.GetMagicWeapon(101).FormulaID == 1));
            // Recasting changes the formula only; the table row stays 1.
            Assert.Equal(1, Weapons.GetMagicWeapon(101).CsvID);
            List<int> kNext = new List<int>();
            foreach (CSVMagicWeaponFormula.Item kItem in Weapons.GetMatchFormulas(101))
            {
                kNext.Add(kItem.id);
            }
            // Before recasting the blade could take formulas 1 or 3; after taking 1, only 2
            // follows.
            Assert.Equal(new List<int> { 2 }, kNext);

            nSent = m_kRun.ReceivedCount(ProtocolType.CS_MWEAPON_ENHANCE);
            Weapons.Enhance(101, 0);
            // The request carries the weapon and 0; the answer's ints are the weapon and two
            // numbers, and the client is waited on until the enhancement reads 2.
            Assert.Equal(new List<int> { 101, 0 }, Sent(ProtocolType.CS_MWEAPON_ENHANCE, nSent));
            PushEvent(ProtocolType.SC_MWEAPON_ENHANCE, new int[] { 101, 1, 2 }, null);
            Assert.True(m_kRun.RunUntil(() => Weapons.GetMagicWeapon(101).GetEnhanceLev() == 2));
            Assert.Equal(6, Weapons.GetEnhanceSingleAttr((int)e_MWeaponType.eType_Knife, 1, 2));

            nSent = m_kRun.ReceivedCount(ProtocolType.CS_MWEAPON_DECOMPOSE);
            Weapons.Decompose(new List<int> { 103 });
            Assert.Equal(new List<int> { 103 }, Sent(ProtocolType.CS_MWEAPON_DECOMPOSE, nSent));
            PushEvent(ProtocolType.SC_MWEAPON_DECOMPOSE, new int[] { 103 }, null);
            Assert.True(m_kRun.RunUntil(() => Weapons.GetMagicWeapon(103) == null));
            // Weapon 102 was eaten in the upgrade above and 103 is now decomposed, so the blade is
            // the only weapon left.
            Assert.Single(Weapons.GetMagicWeaponList());

            nSent = m_kRun.ReceivedCount(ProtocolType.CS_MWEAPON_LOCK);
            Weapons.OnReqLockWeapon(101);
            Assert.Equal(new List<int> { 101 }, Sent(ProtocolType.CS_MWEAPON_LOCK, nSent));
            // The lock answer shows a message, so message boxes are given only for this step and
            // are gone before finally restores the weapons.
            using (GivenAssets kNotices = new GivenAssets())
            {
                kNotices.GiveMessageBoxes();
                PushEvent(ProtocolType.SC_MWEAPON_LOCK, new int[] { 101, 1 }, null);
                Assert.True(m_kRun.RunUntil(() => Weapons.GetMagicWeapon(101).GetLockState()));
                Assert.True(PanelAssets.Messages().Contains(ConstString.UI_MagicWeapoon01));
            }
        }
        finally
        {
            RestoreStart();
        }
    }

    [Fact]
    public void MaterialsAreReplacedByTheServersCountsAndListedMostFirst()
    {
        m_kRun.Login();
        SCDataMagicWeapons kSync = new SCDataMagicWeapons();
        // Counts are indexed by material id: id 0 has 0, ids 1 and 3 have 3, and id 2 has 7.
        kSync.materials = new List<int> { 0, 3, 7, 3 };
        int nFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_MagicWeaponMaterial);
        m_kRun.Server.Push((int)ProtocolType.SC_MWEAPON_SYNC_MATERIAL, kSync);
        try
        {
            Assert.True(m_kRun.RunUntil(() => PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_MagicWeaponMaterial) != nFlag));
            Assert.Equal(7, Weapons.GetMaterialValue(2));
            // An id past the end of the list reads 0; no exception is thrown.
            Assert.Equal(0, Weapons.GetMaterialValue(99));
            List<KeyValuePair<int, int>> kSorted = Weapons.GetSortedMaterialId2Count();
            // Most first, with the tie between ids 1 and 3 kept in id order; id 0, which has
            // nothing, is left out.
            Assert.Equal(new List<KeyValuePair<int, int>> { new KeyValuePair<int, int>(2, 7), new KeyValuePair<int, int>(1, 3), new KeyValuePair<int, int>(3, 3) }, kSorted);

            // one material's new count
            PushEvent(ProtocolType.SC_MWEAPON_ADD_MATERIAL, new int[] { 3, 10, 0 }, null);
            // 10 replaces the old 3 rather than being added to it, which would give 13.
            Assert.True(m_kRun.RunUntil(() => Weapons.GetMaterialValue(3) == 10));
            // With 10, id 3 now sorts ahead of id 2's 7.
            Assert.Equal(3, Weapons.GetSortedMaterialId2Count()[0].Key);
        }
        finally
        {
            SCDataMagicWeapons kNone = new SCDataMagicWeapons();
            // MW_MATERIAL_COUNT zeros set every material back to 0.
            kNone.materials = new List<int>(new int[MagicWeapon.MW_MATERIAL_COUNT]);
            m_kRun.Server.Push((int)ProtocolType.SC_MWEAPON_SYNC_MATERIAL, kNone);
            m_kRun.RunUntil(() => Weapons.GetMaterialValue(3) == 0);
        }
    }

    [Fact]
    public void WarEquipmentOpensAndUpgradesOnTheServersWordAndAddsToTheLineupsPower()
    {
        m_kRun.Login();
        try
        {
            // The lineup's power at the start, before any war equipment.
            Assert.Equal(1474, SYSBuduiSystem.GetTotalBattleWarriorZhanli());
            int nSent = m_kRun.ReceivedCount(ProtocolType.CS_Equipment_Level_Up);
            int nOpened = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_EquipmentOpenResult);
            SYSBuduiSystem.Instance().OnReqOpenEquipment(1001);
            Assert.Equal(new List<int> { 1001 }, Sent(ProtocolType.CS_Equipment_Level_Up, nSent));

            // refused: nothing opens
            PushEvent(ProtocolType.SC_Equipment_Level_Up, new int[] { 1001, 0 }, null);
            m_kRun.Frames(5);
            // After five frames the open-result flag is unchanged, so a 0 in the answer's second
            // place means the request was refused.
            Assert.Equal(nOpened, PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_EquipmentOpenResult));

            PushEvent(ProtocolType.SC_Equipment_Level_Up, new int[] { 1001, 1 }, null);
            EquipmentAsset kAsset = new EquipmentAsset();
            EquipmentAssetData kData = new EquipmentAssetData();
            kData.EquipmentTypeID = 1001;
            kData.AttributeLevel = new List<int> { 1, 2 };
            kAsset.AssetData.Add(kData);
            m_kRun.Server.Push((int)ProtocolType.SC_Equipment_Asset, kAsset);
            // Both must hold together: the asset is stored, and the open-result flag rose by
            // exactly one for the accepted answer.
            Assert.True(m_kRun.RunUntil(() => SYSBuduiSystem.Instance().GetEquipmentAsset() != null
                && PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_EquipmentOpenResult) == nOpened + 1));
            // 100 of its own and 20 for each level of its two attributes
            Assert.Equal(160, SYSBuduiSystem.Instance().GetEquipmentMaxZhanli());
            Assert.Equal(1474 + 160, SYSBuduiSystem.GetTotalBattleWarriorZhanli());
            Assert.NotNull(SYSBuduiSystem.Instance().CheckHasEquipment(1001));

            nSent = m_kRun.ReceivedCount(ProtocolType.CS_Equipment_Attribute_Level_Up);
            int nUpgraded = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_EquipmentUpgradeResult);
            // The upgrade request carries the equipment type and the attribute index 0.
            SYSBuduiSystem.Instance().OnReqUpgradeEquipment(1001, 0);
            Assert.Equal(new List<int> { 1001, 0 }, Sent(ProtocolType.CS_Equipment_Attribute_Level_Up, nSent));
            PushEvent(ProtocolType.SC_Equipment_Attribute_Level_Up, new int[] { 1001, 1 }, null);
            // The same asset is pushed again with the first attribute at 2: 100 + 20 x (2 + 2) =
            // 180.
            kData.AttributeLevel = new List<int> { 2, 2 };
            m_kRun.Server.Push((int)ProtocolType.SC_Equipment_Asset, kAsset);
            Assert.True(m_kRun.RunUntil(() => PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_EquipmentUpgradeResult) == nUpgraded + 1
                && SYSBuduiSystem.Instance().GetEquipmentMaxZhanli() == 180));

            // where the lineup places it, and the server's copy of the layout
            EquipmentDeployAsset kDeploy = new EquipmentDeployAsset();
            EquipmentDeployData kPlace = new EquipmentDeployData();
            kPlace.EquipmentTypeID = 1001;
            kPlace.fPosx = 0.5f;
            kPlace.fPosy = 0.25f;
            kDeploy.DeployData.Add(kPlace);
            int nLayouts = m_kRun.ReceivedCount(ProtocolType.CS_Save_Equipment_Info);
            // The layout is sent at once; the stored layout is then read from the server's copy
            // pushed afterwards.
            SYSBuduiSystem.SaveWarItemPos(kDeploy);
            Assert.True(m_kRun.RunUntil(() => m_kRun.ReceivedCount(ProtocolType.CS_Save_Equipment_Info) == nLayouts + 1));
            List<EquipmentDeployAsset> kSaved = m_kRun.Received<EquipmentDeployAsset>(ProtocolType.CS_Save_Equipment_Info);
            Assert.Equal(0.25f, kSaved[kSaved.Count - 1].DeployData[0].fPosy);
            m_kRun.Server.Push((int)ProtocolType.SC_Equipment_Deploy_Info, kDeploy);
            Assert.True(m_kRun.RunUntil(() => SYSBuduiSystem.Instance().GetEquipmentDeployAsset() != null));
            Assert.Equal(1001, SYSBuduiSystem.Instance().GetEquipmentDeployAsset().DeployData[0].EquipmentTypeID);
        }
        finally
        {
            // Empty messages put equipment and layout back. The wait on power 0 covers the asset,
            // and two more frames give the layout message time to land.
            m_kRun.Server.Push((int)ProtocolType.SC_Equipment_Asset, new EquipmentAsset());
            m_kRun.Server.Push((int)ProtocolType.SC_Equipment_Deploy_Info, new EquipmentDeployAsset());
            m_kRun.RunUntil(() => SYSBuduiSystem.Instance().GetEquipmentMaxZhanli() == 0);
            m_kRun.Frames(2);
        }
    }

    [Fact]
    public void EquipmentSearchResultsAreKeptAsANewVersionAndShortEventsIgnored()
    {
        m_kRun.Login();
        SYSEquipmentSystem kEquipment = SYSEquipmentSystem.Instance();
        // Read first, so the test can see the version rise by exactly one.
        int nVersion = kEquipment.m_iFinishDataVersionID;
        GameEvent kShort = new GameEvent();
        kShort.eventtype = (int)MessageName.MN_Equipment_SearchResult;
        kShort.intparam = new List<int> { 5, 100 };
        // The short event has only two ints and is pushed first. A rise of one rather than two,
        // together with the full event's values below, shows the short one was ignored.
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, kShort);
        GameEvent kResult = new GameEvent();
        kResult.eventtype = (int)MessageName.MN_Equipment_SearchResult;
        // Resource type and count, then ticket type and count, in the order the asserts read them.
        kResult.intparam = new List<int> { 5, 100, 43, 2 };
        m_kRun.Server.Push((int)ProtocolType.SC_GAME_EVENT, kResult);

        Assert.True(m_kRun.RunUntil(() => kEquipment.m_iFinishDataVersionID != nVersion));
        Assert.Equal(nVersion + 1, kEquipment.m_iFinishDataVersionID);
        Assert.Equal(5, kEquipment.m_iRewardResType);
        Assert.Equal(100, kEquipment.m_iRewardResNum);
        Assert.Equal(43, kEquipment.m_iRewardTicketType);
        Assert.Equal(2, kEquipment.m_iRewardTicketNum);

        EquipmentActivityAsset kActivities = new EquipmentActivityAsset();
        EquipmentActivityData kOne = new EquipmentActivityData();
        kOne.ActivityID = 7;
        kOne.Count = 3;
        kActivities.Data.Add(kOne);
        m_kRun.Server.Push((int)ProtocolType.SC_Equipment_Activity_Asset, kActivities);
        Assert.True(m_kRun.RunUntil(() => kEquipment.GetEquipActivityCount(7) == 3));
        // An activity id the server did not send reads 0.
        Assert.Equal(0, kEquipment.GetEquipActivityCount(8));
    }
}
