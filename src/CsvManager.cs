/*
 * Collects about two hundred CSV-named text tables from assets that an AssetLoader reports as
 * preloaded, then calls Instance on each table class. PreloadAssets is a coroutine that handles
 * one table at a time in a fixed order. For each table it polls AssetLoader.IsAssetPreloaded until
 * that path is ready, stores the asset as a TextAsset in the table class's static field, sets the
 * class's IsLoaded flag and raises the shared PreloadedCSVs counter. Init then calls Instance on
 * the same classes in the same order, in one synchronous pass. CSV_COUNT holds the expected total,
 * so the preload blocks, the Init calls and the constant have to change together.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Every member is static, so all callers share one PreloadedCSVs counter and there is no
/// per-instance state. Creating an instance of this class gives access to nothing beyond what the
/// static calls already provide.
/// </summary>
public class CsvManager
{
	/// <summary>
	/// Holds the number of tables the current PreloadAssets run has finished, in block order. A
	/// value of k means the first k blocks have stored their asset and set IsLoaded. Because the
	/// setter is private, outside code can read the progress between coroutine steps but cannot
	/// reset or advance it. Like any static int it starts at 0, and it goes back to 0 each time
	/// PreloadAssets is started.
	/// </summary>
	public static int PreloadedCSVs {
		get;
		private set;
	}


	/// <summary>
	/// Expected number of tables. It matches the 195 preload blocks in PreloadAssets and the 195
	/// Instance calls in Init, and PreloadedCSVs equals it once the coroutine has run to the end.
	/// Dividing the counter by it gives a progress fraction: after the CSVOperationGong block, 39 /
	/// (float)195 = 0.2. Plain integer division would give 0 until the last table is in, so a ratio
	/// needs the float cast. Adding or removing a block without changing this constant means the
	/// counter can no longer end exactly on it.
	/// </summary>
	public const int CSV_COUNT = 195;

	//增加新的cvs，记得改这个预加载

	public static IEnumerator PreloadAssets ()
	{
		// The body is an iterator, so none of it runs until the returned enumerator is first
		// advanced, usually by StartCoroutine. Each MoveNext then runs until the next yield. The
		// counter is cleared first so that a second run counts up from zero again instead of
		// climbing past CSV_COUNT. Until the first table is stored, an observer reads 0.
		PreloadedCSVs = 0;

		// One local is shared by every block and passed by ref, so IsAssetPreloaded can fill it in
		// place. Because it is an iterator local it survives across yields. The value set by the
		// last successful poll is therefore still present when the lines after that loop read it.
		AssetResource _asset = null;


		// Clears the local before each poll loop, so the ref argument enters each table's first
		// call empty rather than holding the previous table's asset. The same reset opens every
		// later block for the same reason.
		_asset = null;
		// Polls until the loader reports this path ready. The loop has no timeout and no attempt
		// limit, so a path that never becomes ready keeps the coroutine suspended here, with the
		// counter stuck at the number of tables before it (0 for this block). If the first call
		// already returns true, nothing yields and the block completes in the current step.
		// Example: a table that becomes ready on the third poll costs two yields, in the sequence
		// false, yield, false, yield, true.
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVActivity"))
		{
			// Returning null gives control back for one step. Under StartCoroutine that step is
			// the next frame, and the while condition is then tested again with the same path.
			yield return null;
		}
		// Stores the asset in the table class's static field. The as cast produces null instead of
		// throwing when the asset is of another type, so the field can hold null. Reading
		// _asset.Asset relies on a true poll result arriving with _asset filled in.
		CSVActivity._asset = _asset.Asset as TextAsset;
		// Set after the field above, in the same step and with no yield between the two lines.
		// Code running between coroutine steps therefore never finds this flag newly raised while
		// the field is still unassigned.
		CSVActivity.IsLoaded = true;
		// Counts the table only after both assignments, so the counter never runs ahead of the
		// stored data. Here it moves from 0 to 1, which means only CSVActivity is done.
		++PreloadedCSVs;

		_asset = null;
		// Every block repeats the same steps: reset, poll, store, flag and count. Blocks run
		// strictly one after another, so this table is not polled at all until CSVActivity is
		// ready. A slow table delays every table after it, however early those later ones became
		// available.
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVActivityGoldCard"))
		{
			yield return null;
		}
		// Three names have to agree: the class name here, the class name on the next line and the
		// name inside the path literal above. If they differ, this table's text goes into another
		// class's field or the block polls for a different asset. The method reports no error in
		// either case.
		CSVActivityGoldCard._asset = _asset.Asset as TextAsset;
		CSVActivityGoldCard.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVActivityRichCard"))
		{
			yield return null;
		}
		CSVActivityRichCard._asset = _asset.Asset as TextAsset;
		CSVActivityRichCard.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVActivityRichCardProbability"))
		{
			yield return null;
		}
		CSVActivityRichCardProbability._asset = _asset.Asset as TextAsset;
		CSVActivityRichCardProbability.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		// Other scripts run between a yield inside this loop and the next poll, and they may read
		// PreloadedCSVs. While this block waits they read 4, because four tables come before
		// CSVAdventure.
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVAdventure"))
		{
			yield return null;
		}
		CSVAdventure._asset = _asset.Asset as TextAsset;
		CSVAdventure.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVAdventureBig"))
		{
			yield return null;
		}
		CSVAdventureBig._asset = _asset.Asset as TextAsset;
		CSVAdventureBig.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVAdventureBigConfig"))
		{
			yield return null;
		}
		CSVAdventureBigConfig._asset = _asset.Asset as TextAsset;
		CSVAdventureBigConfig.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVAdventureMedium"))
		{
			yield return null;
		}
		CSVAdventureMedium._asset = _asset.Asset as TextAsset;
		CSVAdventureMedium.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVAdventureSmall"))
		{
			yield return null;
		}
		CSVAdventureSmall._asset = _asset.Asset as TextAsset;
		CSVAdventureSmall.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVArcherFormation"))
		{
			yield return null;
		}
		CSVArcherFormation._asset = _asset.Asset as TextAsset;
		CSVArcherFormation.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVAreaPath"))
		{
			yield return null;
		}
		CSVAreaPath._asset = _asset.Asset as TextAsset;
		CSVAreaPath.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVBattlefield"))
		{
			yield return null;
		}
		CSVBattlefield._asset = _asset.Asset as TextAsset;
		CSVBattlefield.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVCard"))
		{
			yield return null;
		}
		CSVCard._asset = _asset.Asset as TextAsset;
		CSVCard.IsLoaded = true;
		// After this increment the counter reads 13. CSVCard is the thirteenth block, so every
		// table from CSVActivity through CSVCard now has its field and flag set. None of the later
		// tables has been polled yet in this run.
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVCardAdvanced"))
		{
			yield return null;
		}
		CSVCardAdvanced._asset = _asset.Asset as TextAsset;
		CSVCardAdvanced.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVCardLevel"))
		{
			yield return null;
		}
		CSVCardLevel._asset = _asset.Asset as TextAsset;
		CSVCardLevel.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVCardStyleBonus"))
		{
			yield return null;
		}
		CSVCardStyleBonus._asset = _asset.Asset as TextAsset;
		CSVCardStyleBonus.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVCharList"))
		{
			yield return null;
		}
		CSVCharList._asset = _asset.Asset as TextAsset;
		CSVCharList.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVCommanderShinvBonus"))
		{
			yield return null;
		}
		CSVCommanderShinvBonus._asset = _asset.Asset as TextAsset;
		CSVCommanderShinvBonus.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVCommanderSuicongBonus"))
		{
			yield return null;
		}
		CSVCommanderSuicongBonus._asset = _asset.Asset as TextAsset;
		CSVCommanderSuicongBonus.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		// If the coroutine is stopped while it waits here, for example by StopCoroutine or by its
		// host object being destroyed, the counter stays at 19. This table and every later one
		// keep whatever field and flag values they had before the run. Nothing undoes the 19
		// tables already stored.
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVConversationLogic"))
		{
			yield return null;
		}
		CSVConversationLogic._asset = _asset.Asset as TextAsset;
		CSVConversationLogic.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVDamageFormula"))
		{
			yield return null;
		}
		CSVDamageFormula._asset = _asset.Asset as TextAsset;
		CSVDamageFormula.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVFirstCard"))
		{
			yield return null;
		}
		CSVFirstCard._asset = _asset.Asset as TextAsset;
		CSVFirstCard.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVFixedCardSoul"))
		{
			yield return null;
		}
		CSVFixedCardSoul._asset = _asset.Asset as TextAsset;
		CSVFixedCardSoul.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVFormationCavalry"))
		{
			yield return null;
		}
		CSVFormationCavalry._asset = _asset.Asset as TextAsset;
		CSVFormationCavalry.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVFormationSpear"))
		{
			yield return null;
		}
		CSVFormationSpear._asset = _asset.Asset as TextAsset;
		CSVFormationSpear.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVHelp"))
		{
			yield return null;
		}
		CSVHelp._asset = _asset.Asset as TextAsset;
		CSVHelp.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVLevel"))
		{
			yield return null;
		}
		CSVLevel._asset = _asset.Asset as TextAsset;
		CSVLevel.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVLevelBossBattle"))
		{
			yield return null;
		}
		CSVLevelBossBattle._asset = _asset.Asset as TextAsset;
		CSVLevelBossBattle.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVLevelWarriors"))
		{
			yield return null;
		}
		CSVLevelWarriors._asset = _asset.Asset as TextAsset;
		CSVLevelWarriors.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVLoading"))
		{
			yield return null;
		}
		CSVLoading._asset = _asset.Asset as TextAsset;
		CSVLoading.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVLotteryCard"))
		{
			yield return null;
		}
		CSVLotteryCard._asset = _asset.Asset as TextAsset;
		CSVLotteryCard.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVLotteryType"))
		{
			yield return null;
		}
		CSVLotteryType._asset = _asset.Asset as TextAsset;
		CSVLotteryType.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVMail"))
		{
			yield return null;
		}
		CSVMail._asset = _asset.Asset as TextAsset;
		CSVMail.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVMovePosition"))
		{
			yield return null;
		}
		CSVMovePosition._asset = _asset.Asset as TextAsset;
		CSVMovePosition.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVName"))
		{
			yield return null;
		}
		CSVName._asset = _asset.Asset as TextAsset;
		CSVName.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVNPC"))
		{
			yield return null;
		}
		CSVNPC._asset = _asset.Asset as TextAsset;
		CSVNPC.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVOnGoingStory"))
		{
			yield return null;
		}
		CSVOnGoingStory._asset = _asset.Asset as TextAsset;
		CSVOnGoingStory.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVOperation"))
		{
			yield return null;
		}
		CSVOperation._asset = _asset.Asset as TextAsset;
		CSVOperation.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVOperationGong"))
		{
			yield return null;
		}
		CSVOperationGong._asset = _asset.Asset as TextAsset;
		CSVOperationGong.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVOperationQi"))
		{
			yield return null;
		}
		CSVOperationQi._asset = _asset.Asset as TextAsset;
		CSVOperationQi.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVOperationQiang"))
		{
			yield return null;
		}
		CSVOperationQiang._asset = _asset.Asset as TextAsset;
		CSVOperationQiang.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVPassiveSkill"))
		{
			yield return null;
		}
		CSVPassiveSkill._asset = _asset.Asset as TextAsset;
		CSVPassiveSkill.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVPathDef"))
		{
			yield return null;
		}
		CSVPathDef._asset = _asset.Asset as TextAsset;
		CSVPathDef.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVResProductConfig"))
		{
			yield return null;
		}
		CSVResProductConfig._asset = _asset.Asset as TextAsset;
		CSVResProductConfig.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVResProductUnit"))
		{
			yield return null;
		}
		CSVResProductUnit._asset = _asset.Asset as TextAsset;
		CSVResProductUnit.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVRestraint"))
		{
			yield return null;
		}
		CSVRestraint._asset = _asset.Asset as TextAsset;
		CSVRestraint.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		// CSVResServerList is a separate class from CSVServerList, CSVSdkServerList and the other
		// server-list tables further down. Each has its own path and its own static field, so
		// loading one of them fills none of the others.
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVResServerList"))
		{
			yield return null;
		}
		CSVResServerList._asset = _asset.Asset as TextAsset;
		CSVResServerList.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVResProductFight"))
		{
			yield return null;
		}
		CSVResProductFight._asset = _asset.Asset as TextAsset;
		CSVResProductFight.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVRobotInfo"))
		{
			yield return null;
		}
		CSVRobotInfo._asset = _asset.Asset as TextAsset;
		CSVRobotInfo.IsLoaded = true;
		// This is the 49th increment: 49 / 195 ≈ 0.251 is the first count at or above a quarter,
		// since 48 gives about 0.246.
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVSensitiveWord"))
		{
			yield return null;
		}
		CSVSensitiveWord._asset = _asset.Asset as TextAsset;
		CSVSensitiveWord.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVShopCard"))
		{
			yield return null;
		}
		CSVShopCard._asset = _asset.Asset as TextAsset;
		CSVShopCard.IsLoaded = true;
		++PreloadedCSVs;
		
		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVShopMoney"))
		{
			yield return null;
		}
		CSVShopMoney._asset = _asset.Asset as TextAsset;
		CSVShopMoney.IsLoaded = true;
		++PreloadedCSVs;
		
		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVSkill"))
		{
			yield return null;
		}
		CSVSkill._asset = _asset.Asset as TextAsset;
		CSVSkill.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVSoldier"))
		{
			yield return null;
		}
		CSVSoldier._asset = _asset.Asset as TextAsset;
		CSVSoldier.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVSpecialAttack"))
		{
			yield return null;
		}
		CSVSpecialAttack._asset = _asset.Asset as TextAsset;
		CSVSpecialAttack.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVSpeed"))
		{
			yield return null;
		}
		CSVSpeed._asset = _asset.Asset as TextAsset;
		CSVSpeed.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVStory"))
		{
			yield return null;
		}
		CSVStory._asset = _asset.Asset as TextAsset;
		CSVStory.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVStrategy"))
		{
			yield return null;
		}
		CSVStrategy._asset = _asset.Asset as TextAsset;
		CSVStrategy.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVTech"))
		{
			yield return null;
		}
		CSVTech._asset = _asset.Asset as TextAsset;
		CSVTech.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVTechConfig"))
		{
			yield return null;
		}
		CSVTechConfig._asset = _asset.Asset as TextAsset;
		CSVTechConfig.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVTechLevel"))
		{
			yield return null;
		}
		CSVTechLevel._asset = _asset.Asset as TextAsset;
		CSVTechLevel.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVTuituReward"))
		{
			yield return null;
		}
		CSVTuituReward._asset = _asset.Asset as TextAsset;
		CSVTuituReward.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVWarriorInitPos"))
		{
			yield return null;
		}
		CSVWarriorInitPos._asset = _asset.Asset as TextAsset;
		CSVWarriorInitPos.IsLoaded = true;
		++PreloadedCSVs;
		
		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVZhanfa"))
		{
			yield return null;
		}
		CSVZhanfa._asset = _asset.Asset as TextAsset;
		CSVZhanfa.IsLoaded = true;
		++PreloadedCSVs;
		
		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVZhanliLevel"))
		{
			yield return null;
		}
		CSVZhanliLevel._asset = _asset.Asset as TextAsset;
		CSVZhanliLevel.IsLoaded = true;
		++PreloadedCSVs;
		
		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVShop"))
		{
			yield return null;
		}
		CSVShop._asset = _asset.Asset as TextAsset;
		CSVShop.IsLoaded = true;
		// CSVShop is the 66th block, placed after CSVZhanliLevel instead of beside CSVShopCard and
		// CSVShopMoney. The counter follows block order, not alphabetical order, so after this
		// line a value of 66 means every block down to here is done, whatever the names.
		++PreloadedCSVs;
		
		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVShopFushang"))
		{
			yield return null;
		}
		CSVShopFushang._asset = _asset.Asset as TextAsset;
		CSVShopFushang.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVActivityPrompt"))
		{
			yield return null;
		}
		CSVActivityPrompt._asset = _asset.Asset as TextAsset;
		CSVActivityPrompt.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVActivityPromptCard"))
		{
			yield return null;
		}
		CSVActivityPromptCard._asset = _asset.Asset as TextAsset;
		CSVActivityPromptCard.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVActivityPromptRich"))
		{
			yield return null;
		}
		CSVActivityPromptRich._asset = _asset.Asset as TextAsset;
		CSVActivityPromptRich.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVStone"))
		{
			yield return null;
		}
		CSVStone._asset = _asset.Asset as TextAsset;
		CSVStone.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVArenaLevel"))
		{
			yield return null;
		}
		CSVArenaLevel._asset = _asset.Asset as TextAsset;
		CSVArenaLevel.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVArenaTextInfo"))
		{
			yield return null;
		}
		CSVArenaTextInfo._asset = _asset.Asset as TextAsset;
		CSVArenaTextInfo.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVChannelName"))
		{
			yield return null;
		}
		CSVChannelName._asset = _asset.Asset as TextAsset;
		CSVChannelName.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVMailAttachment"))
		{
			yield return null;
		}
		CSVMailAttachment._asset = _asset.Asset as TextAsset;
		CSVMailAttachment.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVSmriti"))
		{
			yield return null;
		}
		CSVSmriti._asset = _asset.Asset as TextAsset;
		CSVSmriti.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVYellowBattleNPCOpen"))
		{
			yield return null;
		}
		CSVYellowBattleNPCOpen._asset = _asset.Asset as TextAsset;
		CSVYellowBattleNPCOpen.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVYellowBattleLevel"))
		{
			yield return null;
		}
		CSVYellowBattleLevel._asset = _asset.Asset as TextAsset;
		CSVYellowBattleLevel.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVYellowBattleNotice"))
		{
			yield return null;
		}
		CSVYellowBattleNotice._asset = _asset.Asset as TextAsset;
		CSVYellowBattleNotice.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		// The only yields sit inside the poll loops. If this table and the ones after it are
		// already ready, several blocks finish within a single step, and an observer can see the
		// counter jump from 79 straight to a much higher value between two frames.
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVSdkServerList"))
		{
			yield return null;
		}
		CSVSdkServerList._asset = _asset.Asset as TextAsset;
		CSVSdkServerList.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVActivityLotStoneConsume"))
		{
			yield return null;
		}
		CSVActivityLotStoneConsume._asset = _asset.Asset as TextAsset;
		CSVActivityLotStoneConsume.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVInviteConfig"))
		{
			yield return null;
		}
		CSVInviteConfig._asset = _asset.Asset as TextAsset;
		CSVInviteConfig.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVEvaluateConfig"))
		{
			yield return null;
		}
		CSVEvaluateConfig._asset = _asset.Asset as TextAsset;
		CSVEvaluateConfig.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVAccumulationActivityRewards"))
		{
			yield return null;
		}
		CSVAccumulationActivityRewards._asset = _asset.Asset as TextAsset;
		CSVAccumulationActivityRewards.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVArenaSeasonInfo"))
		{
			yield return null;
		}
		CSVArenaSeasonInfo._asset = _asset.Asset as TextAsset;
		CSVArenaSeasonInfo.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVArenaSeasonRewardClient"))
		{
			yield return null;
		}
		CSVArenaSeasonRewardClient._asset = _asset.Asset as TextAsset;
		CSVArenaSeasonRewardClient.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVArenaSeasonReward"))
		{
			yield return null;
		}
		CSVArenaSeasonReward._asset = _asset.Asset as TextAsset;
		CSVArenaSeasonReward.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVArenaLevelReward"))
		{
			yield return null;
		}
		CSVArenaLevelReward._asset = _asset.Asset as TextAsset;
		CSVArenaLevelReward.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVCardAdvanceLevel"))
		{
			yield return null;
		}
		CSVCardAdvanceLevel._asset = _asset.Asset as TextAsset;
		CSVCardAdvanceLevel.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVArenaLastLevel"))
		{
			yield return null;
		}
		CSVArenaLastLevel._asset = _asset.Asset as TextAsset;
		CSVArenaLastLevel.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVRemoteMessageBox"))
		{
			yield return null;
		}
		CSVRemoteMessageBox._asset = _asset.Asset as TextAsset;
		CSVRemoteMessageBox.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVChallenge"))
		{
			yield return null;
		}
		CSVChallenge._asset = _asset.Asset as TextAsset;
		CSVChallenge.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVServerPrompt"))
		{
			yield return null;
		}
		CSVServerPrompt._asset = _asset.Asset as TextAsset;
		CSVServerPrompt.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVBattleWeather"))
		{
			yield return null;
		}
		CSVBattleWeather._asset = _asset.Asset as TextAsset;
		CSVBattleWeather.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVWeatherAudio"))
		{
			yield return null;
		}
		CSVWeatherAudio._asset = _asset.Asset as TextAsset;
		CSVWeatherAudio.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVMagicWeapon"))
		{
			yield return null;
		}
		CSVMagicWeapon._asset = _asset.Asset as TextAsset;
		CSVMagicWeapon.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVMagicWeaponAttr"))
		{
			yield return null;
		}
		CSVMagicWeaponAttr._asset = _asset.Asset as TextAsset;
		CSVMagicWeaponAttr.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVMagicWeaponLevel"))
		{
			yield return null;
		}
		CSVMagicWeaponLevel._asset = _asset.Asset as TextAsset;
		CSVMagicWeaponLevel.IsLoaded = true;
		// This is the 98th increment: 98 / 195 ≈ 0.503 is the first count past half, since 97
		// gives about 0.497.
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVMagicWeaponFormula"))
		{
			yield return null;
		}
		CSVMagicWeaponFormula._asset = _asset.Asset as TextAsset;
		CSVMagicWeaponFormula.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVMagicWeaponConf"))
		{
			yield return null;
		}
		CSVMagicWeaponConf._asset = _asset.Asset as TextAsset;
		CSVMagicWeaponConf.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVMagicWeaponMaterial"))
		{
			yield return null;
		}
		CSVMagicWeaponMaterial._asset = _asset.Asset as TextAsset;
		CSVMagicWeaponMaterial.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVMagicWeaponEnhance"))
		{
			yield return null;
		}
		CSVMagicWeaponEnhance._asset = _asset.Asset as TextAsset;
		CSVMagicWeaponEnhance.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVSkillCondition"))
		{
			yield return null;
		}
		CSVSkillCondition._asset = _asset.Asset as TextAsset;
		CSVSkillCondition.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVRepeatBattleBusiness"))
		{
			yield return null;
		}
		CSVRepeatBattleBusiness._asset = _asset.Asset as TextAsset;
		CSVRepeatBattleBusiness.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVOutsideAward"))
		{
			yield return null;
		}
		CSVOutsideAward._asset = _asset.Asset as TextAsset;
		CSVOutsideAward.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVSMarketBag"))
		{
			yield return null;
		}
		CSVSMarketBag._asset = _asset.Asset as TextAsset;
		CSVSMarketBag.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVSMarket"))
		{
			yield return null;
		}
		CSVSMarket._asset = _asset.Asset as TextAsset;
		CSVSMarket.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVSMarketItem"))
		{
			yield return null;
		}
		CSVSMarketItem._asset = _asset.Asset as TextAsset;
		CSVSMarketItem.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVTopList"))
		{
			yield return null;
		}
		CSVTopList._asset = _asset.Asset as TextAsset;
		CSVTopList.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVGuildDonation"))
		{
			yield return null;
		}
		CSVGuildDonation._asset = _asset.Asset as TextAsset;
		CSVGuildDonation.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVGuildLevel"))
		{
			yield return null;
		}
		CSVGuildLevel._asset = _asset.Asset as TextAsset;
		CSVGuildLevel.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVGuildTech"))
		{
			yield return null;
		}
		CSVGuildTech._asset = _asset.Asset as TextAsset;
		CSVGuildTech.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVGuildCreateCost"))
		{
			yield return null;
		}
		CSVGuildCreateCost._asset = _asset.Asset as TextAsset;
		CSVGuildCreateCost.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVCupTeam"))
		{
			yield return null;
		}
		CSVCupTeam._asset = _asset.Asset as TextAsset;
		CSVCupTeam.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		// If IsAssetPreloaded throws here, or the dereference after the loop throws, the iterator
		// ends. Under StartCoroutine the remaining blocks never run, and the counter stays at 114,
		// the number of tables before CSVServerList.
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVServerList"))
		{
			yield return null;
		}
		CSVServerList._asset = _asset.Asset as TextAsset;
		CSVServerList.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVCupTeamBet"))
		{
			yield return null;
		}
		CSVCupTeamBet._asset = _asset.Asset as TextAsset;
		CSVCupTeamBet.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVGuildJubaopenExtraReward"))
		{
			yield return null;
		}
		CSVGuildJubaopenExtraReward._asset = _asset.Asset as TextAsset;
		CSVGuildJubaopenExtraReward.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVCompetitorInfo"))
		{
			yield return null;
		}
		CSVCompetitorInfo._asset = _asset.Asset as TextAsset;
		CSVCompetitorInfo.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVVersion"))
		{
			yield return null;
		}
		CSVVersion._asset = _asset.Asset as TextAsset;
		CSVVersion.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVCompetitorTextInfo"))
		{
			yield return null;
		}
		CSVCompetitorTextInfo._asset = _asset.Asset as TextAsset;
		CSVCompetitorTextInfo.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVAccreditMap"))
		{
			yield return null;
		}
		CSVAccreditMap._asset = _asset.Asset as TextAsset;
		CSVAccreditMap.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVEvent"))
		{
			yield return null;
		}
		CSVEvent._asset = _asset.Asset as TextAsset;
		CSVEvent.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVEventShow"))
		{
			yield return null;
		}
		CSVEventShow._asset = _asset.Asset as TextAsset;
		CSVEventShow.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVAccreditEventCountReward"))
		{
			yield return null;
		}
		CSVAccreditEventCountReward._asset = _asset.Asset as TextAsset;
		CSVAccreditEventCountReward.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVDispatchDialog"))
		{
			yield return null;
		}
		CSVDispatchDialog._asset = _asset.Asset as TextAsset;
		CSVDispatchDialog.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVCardRecommend"))
		{
			yield return null;
		}
		CSVCardRecommend._asset = _asset.Asset as TextAsset;
		CSVCardRecommend.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVRobotChange"))
		{
			yield return null;
		}
		CSVRobotChange._asset = _asset.Asset as TextAsset;
		CSVRobotChange.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVResources"))
		{
			yield return null;
		}
		CSVResources._asset = _asset.Asset as TextAsset;
		CSVResources.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVSystemLimit"))
		{
			yield return null;
		}
		CSVSystemLimit._asset = _asset.Asset as TextAsset;
		CSVSystemLimit.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVAccreditEventPos"))
		{
			yield return null;
		}
		CSVAccreditEventPos._asset = _asset.Asset as TextAsset;
		CSVAccreditEventPos.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVGuildWar"))
		{
			yield return null;
		}
		CSVGuildWar._asset = _asset.Asset as TextAsset;
		CSVGuildWar.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVGuildWarServerList"))
		{
			yield return null;
		}
		CSVGuildWarServerList._asset = _asset.Asset as TextAsset;
		CSVGuildWarServerList.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVGuildWarBuildings"))
		{
			yield return null;
		}
		CSVGuildWarBuildings._asset = _asset.Asset as TextAsset;
		CSVGuildWarBuildings.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVGuildBattlePath"))
		{
			yield return null;
		}
		CSVGuildBattlePath._asset = _asset.Asset as TextAsset;
		CSVGuildBattlePath.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVGuildWarReward"))
		{
			yield return null;
		}
		CSVGuildWarReward._asset = _asset.Asset as TextAsset;
		CSVGuildWarReward.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		// The counter maps to a block index only while a single run is active. A second run
		// started alongside would reset the same static counter, and its increments would
		// interleave with those of the first run.
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVGuildWarClientText"))
		{
			yield return null;
		}
		CSVGuildWarClientText._asset = _asset.Asset as TextAsset;
		CSVGuildWarClientText.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVGuildBuy"))
		{
			yield return null;
		}
		CSVGuildBuy._asset = _asset.Asset as TextAsset;
		CSVGuildBuy.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVEquipmentEffect"))
		{
			yield return null;
		}
		CSVEquipmentEffect._asset = _asset.Asset as TextAsset;
		CSVEquipmentEffect.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVEquipmentGolem"))
		{
			yield return null;
		}
		CSVEquipmentGolem._asset = _asset.Asset as TextAsset;
		CSVEquipmentGolem.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVEquipment"))
		{
			yield return null;
		}
		CSVEquipment._asset = _asset.Asset as TextAsset;
		CSVEquipment.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVEquipmentLevelInfo"))
		{
			yield return null;
		}
		CSVEquipmentLevelInfo._asset = _asset.Asset as TextAsset;
		CSVEquipmentLevelInfo.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVLevelEquipmentInfo"))
		{
			yield return null;
		}
		CSVLevelEquipmentInfo._asset = _asset.Asset as TextAsset;
		CSVLevelEquipmentInfo.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVGlobalWar"))
		{
			yield return null;
		}
		CSVGlobalWar._asset = _asset.Asset as TextAsset;
		CSVGlobalWar.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVGlobalWarBuildings"))
		{
			yield return null;
		}
		CSVGlobalWarBuildings._asset = _asset.Asset as TextAsset;
		CSVGlobalWarBuildings.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVGlobalBuy"))
		{
			yield return null;
		}
		CSVGlobalBuy._asset = _asset.Asset as TextAsset;
		CSVGlobalBuy.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVGlobalWarReward"))
		{
			yield return null;
		}
		CSVGlobalWarReward._asset = _asset.Asset as TextAsset;
		CSVGlobalWarReward.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVActivityLoginReward"))
		{
			yield return null;
		}
		CSVActivityLoginReward._asset = _asset.Asset as TextAsset;
		CSVActivityLoginReward.IsLoaded = true;
		// This is the 147th increment: 147 / 195 ≈ 0.754 is the first count at or above three
		// quarters, since 146 gives about 0.749.
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVLotteryRateNew"))
		{
			yield return null;
		}
		CSVLotteryRateNew._asset = _asset.Asset as TextAsset;
		CSVLotteryRateNew.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVLotteryGroupNew"))
		{
			yield return null;
		}
		CSVLotteryGroupNew._asset = _asset.Asset as TextAsset;
		CSVLotteryGroupNew.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVActivityGoldCardNew"))
		{
			yield return null;
		}
		CSVActivityGoldCardNew._asset = _asset.Asset as TextAsset;
		CSVActivityGoldCardNew.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVCupCountryCitys"))
		{
			yield return null;
		}
		CSVCupCountryCitys._asset = _asset.Asset as TextAsset;
		CSVCupCountryCitys.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVCupCountryConf"))
		{
			yield return null;
		}
		CSVCupCountryConf._asset = _asset.Asset as TextAsset;
		CSVCupCountryConf.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVCupCountryFaction"))
		{
			yield return null;
		}
		CSVCupCountryFaction._asset = _asset.Asset as TextAsset;
		CSVCupCountryFaction.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVCupCountryPaths"))
		{
			yield return null;
		}
		CSVCupCountryPaths._asset = _asset.Asset as TextAsset;
		CSVCupCountryPaths.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVCupCountryQixie"))
		{
			yield return null;
		}
		CSVCupCountryQixie._asset = _asset.Asset as TextAsset;
		CSVCupCountryQixie.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVCupCountryServers"))
		{
			yield return null;
		}
		CSVCupCountryServers._asset = _asset.Asset as TextAsset;
		CSVCupCountryServers.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVCupCountryEvent"))
		{
			yield return null;
		}
		CSVCupCountryEvent._asset = _asset.Asset as TextAsset;
		CSVCupCountryEvent.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVCupCountryJunjieConf"))
		{
			yield return null;
		}
		CSVCupCountryJunjieConf._asset = _asset.Asset as TextAsset;
		CSVCupCountryJunjieConf.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVCupCountryTop"))
		{
			yield return null;
		}
		CSVCupCountryTop._asset = _asset.Asset as TextAsset;
		CSVCupCountryTop.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVCupCountryTeamBuff"))
		{
			yield return null;
		}
		CSVCupCountryTeamBuff._asset = _asset.Asset as TextAsset;
		CSVCupCountryTeamBuff.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVCupCountryQuest"))
		{
			yield return null;
		}
		CSVCupCountryQuest._asset = _asset.Asset as TextAsset;
		CSVCupCountryQuest.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVCupCountryZengyi"))
		{
			yield return null;
		}
		CSVCupCountryZengyi._asset = _asset.Asset as TextAsset;
		CSVCupCountryZengyi.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVNavNPC"))
		{
			yield return null;
		}
		// The number of steps the whole run takes equals the total number of yields across all
		// blocks. It is zero when every asset is already ready at the first poll. It grows by one
		// for each failed poll on any table, because waits are never overlapped.
		CSVNavNPC._asset = _asset.Asset as TextAsset;
		CSVNavNPC.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVAudioLoader"))
		{
			yield return null;
		}
		CSVAudioLoader._asset = _asset.Asset as TextAsset;
		CSVAudioLoader.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVCardSpecial"))
		{
			yield return null;
		}
		CSVCardSpecial._asset = _asset.Asset as TextAsset;
		CSVCardSpecial.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVChatFace"))
		{
			yield return null;
		}
		CSVChatFace._asset = _asset.Asset as TextAsset;
		CSVChatFace.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVTrainingBookInfo"))
		{
			yield return null;
		}
		CSVTrainingBookInfo._asset = _asset.Asset as TextAsset;
		CSVTrainingBookInfo.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVTrainingWarriorInfo"))
		{
			yield return null;
		}
		CSVTrainingWarriorInfo._asset = _asset.Asset as TextAsset;
		CSVTrainingWarriorInfo.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVTrainingBookGridType"))
		{
			yield return null;
		}
		CSVTrainingBookGridType._asset = _asset.Asset as TextAsset;
		CSVTrainingBookGridType.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVTrainingBookRefreshCost"))
		{
			yield return null;
		}
		CSVTrainingBookRefreshCost._asset = _asset.Asset as TextAsset;
		CSVTrainingBookRefreshCost.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVSoldireTech"))
		{
			yield return null;
		}
		CSVSoldireTech._asset = _asset.Asset as TextAsset;
		CSVSoldireTech.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVGiftPackage"))
		{
			yield return null;
		}
		CSVGiftPackage._asset = _asset.Asset as TextAsset;
		CSVGiftPackage.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVGiftPackageCondition"))
		{
			yield return null;
		}
		CSVGiftPackageCondition._asset = _asset.Asset as TextAsset;
		CSVGiftPackageCondition.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVGiftPackageRefresh"))
		{
			yield return null;
		}
		CSVGiftPackageRefresh._asset = _asset.Asset as TextAsset;
		CSVGiftPackageRefresh.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVGiftPackageUIType"))
		{
			yield return null;
		}
		CSVGiftPackageUIType._asset = _asset.Asset as TextAsset;
		CSVGiftPackageUIType.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		// CSVChangeObject is block 176, so once it is counted 19 tables remain.
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVChangeObject"))
		{
			yield return null;
		}
		CSVChangeObject._asset = _asset.Asset as TextAsset;
		CSVChangeObject.IsLoaded = true;
		++PreloadedCSVs;
		
		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVSkillTarget"))
		{
			yield return null;
		}
		CSVSkillTarget._asset = _asset.Asset as TextAsset;
		CSVSkillTarget.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVCardJuexingLevel"))
		{
			yield return null;
		}
		CSVCardJuexingLevel._asset = _asset.Asset as TextAsset;
		CSVCardJuexingLevel.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVCardJuexingQuality"))
		{
			yield return null;
		}
		CSVCardJuexingQuality._asset = _asset.Asset as TextAsset;
		CSVCardJuexingQuality.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVCardJuexingConf"))
		{
			yield return null;
		}
		CSVCardJuexingConf._asset = _asset.Asset as TextAsset;
		CSVCardJuexingConf.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVCardJuexingTalent"))
		{
			yield return null;
		}
		CSVCardJuexingTalent._asset = _asset.Asset as TextAsset;
		CSVCardJuexingTalent.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVPlayerReturnType"))
		{
			yield return null;
		}
		CSVPlayerReturnType._asset = _asset.Asset as TextAsset;
		CSVPlayerReturnType.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVPlayerReturnQuest"))
		{
			yield return null;
		}
		CSVPlayerReturnQuest._asset = _asset.Asset as TextAsset;
		CSVPlayerReturnQuest.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVJianghunAccumulate"))
		{
			yield return null;
		}
		CSVJianghunAccumulate._asset = _asset.Asset as TextAsset;
		CSVJianghunAccumulate.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVResProductTask"))
		{
			yield return null;
		}
		CSVResProductTask._asset = _asset.Asset as TextAsset;
		CSVResProductTask.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVResProductTaskCondition"))
		{
			yield return null;
		}
		CSVResProductTaskCondition._asset = _asset.Asset as TextAsset;
		CSVResProductTaskCondition.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVResProductTaskReward"))
		{
			yield return null;
		}
		CSVResProductTaskReward._asset = _asset.Asset as TextAsset;
		CSVResProductTaskReward.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVCommonRes"))
		{
			yield return null;
		}
		CSVCommonRes._asset = _asset.Asset as TextAsset;
		CSVCommonRes.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVCommonResSource"))
		{
			yield return null;
		}
		CSVCommonResSource._asset = _asset.Asset as TextAsset;
		CSVCommonResSource.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		// CSVRegions is block 190, which leaves five tables after it, ending with CSVStoneReset.
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVRegions"))
		{
			yield return null;
		}
		CSVRegions._asset = _asset.Asset as TextAsset;
		CSVRegions.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVTopTeamConf"))
		{
			yield return null;
		}
		CSVTopTeamConf._asset = _asset.Asset as TextAsset;
		CSVTopTeamConf.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVTopTeamSeasons"))
		{
			yield return null;
		}
		CSVTopTeamSeasons._asset = _asset.Asset as TextAsset;
		CSVTopTeamSeasons.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVTopTeamServerList"))
		{
			yield return null;
		}
		CSVTopTeamServerList._asset = _asset.Asset as TextAsset;
		CSVTopTeamServerList.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVAccumulationActivityRewardsSpecial"))
		{
			yield return null;
		}
		CSVAccumulationActivityRewardsSpecial._asset = _asset.Asset as TextAsset;
		CSVAccumulationActivityRewardsSpecial.IsLoaded = true;
		++PreloadedCSVs;

		_asset = null;
		// The last block, the 195th. Only its completion makes the counter equal CSV_COUNT.
		while (!AssetLoader.IsAssetPreloaded(ref _asset, "CSV/CSVStoneReset"))
		{
			yield return null;
		}
		CSVStoneReset._asset = _asset.Asset as TextAsset;
		CSVStoneReset.IsLoaded = true;
		// The counter reaches 195 here, equal to CSV_COUNT, for a fraction of 1.0. The iterator
		// then ends, so the next MoveNext returns false, and a coroutine that yielded on this one
		// resumes.
		++PreloadedCSVs;
	}

	/// <summary>
	/// Calls Instance on every table class in one synchronous pass, in the same order as the
	/// preload blocks. Nothing here yields or checks IsLoaded or PreloadedCSVs, so any state the
	/// Instance methods depend on must already exist before this is called. The method itself does
	/// not stop it from running before PreloadAssets has finished. Return values are discarded, so
	/// each call is made only for its effect inside its class. An exception from any call ends the
	/// pass, and every later class in the list is left uncalled.
	/// </summary>
	public static void Init ()
	{


		// The first of 195 calls. CSVActivity is also the first preload block, and the two lists
		// pair up one to one down to CSVStoneReset.
		CSVActivity.Instance ();

		CSVActivityGoldCard.Instance ();

		CSVActivityRichCard.Instance ();

		CSVActivityRichCardProbability.Instance ();

		CSVAdventure.Instance ();

		CSVAdventureBig.Instance ();

		CSVAdventureBigConfig.Instance ();

		CSVAdventureMedium.Instance ();

		CSVAdventureSmall.Instance ();

		CSVArcherFormation.Instance ();

		CSVAreaPath.Instance ();

		CSVBattlefield.Instance ();

		CSVCard.Instance ();

		CSVCardAdvanced.Instance ();

		CSVCardLevel.Instance ();

		CSVCardStyleBonus.Instance ();

		CSVCharList.Instance ();

		CSVCommanderShinvBonus.Instance ();

		CSVCommanderSuicongBonus.Instance ();

		CSVConversationLogic.Instance ();

		CSVDamageFormula.Instance ();

		CSVFirstCard.Instance ();

		CSVFixedCardSoul.Instance ();

		CSVFormationCavalry.Instance ();

		CSVFormationSpear.Instance ();

		CSVHelp.Instance ();

		CSVLevel.Instance ();

		CSVLevelBossBattle.Instance ();

		CSVLevelWarriors.Instance ();

		CSVLoading.Instance ();

		CSVLotteryCard.Instance ();

		CSVLotteryType.Instance ();

		CSVMail.Instance ();

		CSVMovePosition.Instance ();

		CSVName.Instance ();

		CSVNPC.Instance ();

		CSVOnGoingStory.Instance ();

		CSVOperation.Instance ();

		CSVOperationGong.Instance ();

		CSVOperationQi.Instance ();

		CSVOperationQiang.Instance ();

		CSVPassiveSkill.Instance ();

		CSVPathDef.Instance ();

		CSVResProductConfig.Instance ();

		CSVResProductUnit.Instance ();

		CSVRestraint.Instance ();

		CSVResServerList.Instance ();

		CSVResProductFight.Instance ();

		CSVRobotInfo.Instance ();

		CSVSensitiveWord.Instance ();

		CSVShopCard.Instance ();
        
		CSVShopMoney.Instance ();

		CSVSkill.Instance ();

		CSVSoldier.Instance ();

		CSVSpecialAttack.Instance ();

		CSVSpeed.Instance ();

		CSVStory.Instance ();

		CSVStrategy.Instance ();

		CSVTech.Instance ();

		CSVTechConfig.Instance ();

		CSVTechLevel.Instance ();

		CSVTuituReward.Instance ();

		CSVWarriorInitPos.Instance ();
        
		CSVZhanfa.Instance ();
        
		CSVZhanliLevel.Instance ();
        
		// CSVShop again follows CSVZhanliLevel, as it does in the preload list. A table inserted
		// at a given point in one list belongs at the same point in the other to keep the pairing.
		CSVShop.Instance ();
        
		CSVShopFushang.Instance ();

		CSVActivityPrompt.Instance ();

		CSVActivityPromptCard.Instance ();

		CSVActivityPromptRich.Instance ();

		CSVStone.Instance ();

		CSVArenaLevel.Instance ();

		CSVArenaTextInfo.Instance ();

		CSVChannelName.Instance ();

		CSVMailAttachment.Instance ();

		CSVSmriti.Instance ();

		CSVYellowBattleNPCOpen.Instance ();

		CSVYellowBattleLevel.Instance ();

		CSVYellowBattleNotice.Instance ();

		CSVSdkServerList.Instance ();

		CSVActivityLotStoneConsume.Instance ();

		CSVInviteConfig.Instance ();

		CSVEvaluateConfig.Instance ();

		CSVAccumulationActivityRewards.Instance ();

		CSVArenaSeasonInfo.Instance ();

		CSVArenaSeasonRewardClient.Instance ();

		CSVArenaSeasonReward.Instance ();

		CSVArenaLevelReward.Instance ();

		CSVCardAdvanceLevel.Instance ();

		CSVArenaLastLevel.Instance ();

		CSVRemoteMessageBox.Instance ();

		CSVChallenge.Instance ();

		CSVServerPrompt.Instance ();

		CSVBattleWeather.Instance ();

		CSVWeatherAudio.Instance ();

		CSVMagicWeapon.Instance ();

		CSVMagicWeaponAttr.Instance ();

		// The 98th call, matching the 98th preload block, CSVMagicWeaponLevel.
		CSVMagicWeaponLevel.Instance ();

		CSVMagicWeaponFormula.Instance ();

		CSVMagicWeaponConf.Instance ();

		CSVMagicWeaponMaterial.Instance ();

		CSVMagicWeaponEnhance.Instance ();

		CSVSkillCondition.Instance ();

		CSVRepeatBattleBusiness.Instance ();

		CSVOutsideAward.Instance ();

		CSVSMarketBag.Instance ();

		CSVSMarket.Instance ();

		CSVSMarketItem.Instance ();

		CSVTopList.Instance ();

		CSVGuildDonation.Instance ();

		CSVGuildLevel.Instance ();

		CSVGuildTech.Instance ();

		CSVGuildCreateCost.Instance ();

		CSVCupTeam.Instance ();

		// The 115th call, the same position CSVServerList holds among the preload blocks.
		CSVServerList.Instance ();

		CSVCupTeamBet.Instance ();

		CSVGuildJubaopenExtraReward.Instance ();

		CSVCompetitorInfo.Instance ();

		CSVVersion.Instance ();

		CSVCompetitorTextInfo.Instance ();

		CSVAccreditMap.Instance ();

		CSVEvent.Instance ();

		CSVEventShow.Instance ();

		CSVAccreditEventCountReward.Instance ();

		CSVDispatchDialog.Instance ();

		CSVCardRecommend.Instance ();

		CSVRobotChange.Instance ();

		CSVResources.Instance ();

		CSVSystemLimit.Instance ();

		CSVAccreditEventPos.Instance ();

		CSVGuildWar.Instance ();

		CSVGuildWarServerList.Instance ();

		CSVGuildWarBuildings.Instance ();

		CSVGuildBattlePath.Instance ();

		CSVGuildWarReward.Instance ();

		CSVGuildWarClientText.Instance ();

		CSVGuildBuy.Instance ();

		CSVEquipmentEffect.Instance ();

		CSVEquipmentGolem.Instance ();

		CSVEquipment.Instance ();

		CSVEquipmentLevelInfo.Instance ();

		CSVLevelEquipmentInfo.Instance ();

		CSVGlobalWar.Instance ();

		CSVGlobalWarBuildings.Instance ();

		CSVGlobalBuy.Instance ();

		CSVGlobalWarReward.Instance ();

		CSVActivityLoginReward.Instance ();

		CSVLotteryRateNew.Instance ();

		CSVLotteryGroupNew.Instance ();

		CSVActivityGoldCardNew.Instance ();

		CSVCupCountryCitys.Instance ();

		CSVCupCountryConf.Instance ();

		CSVCupCountryFaction.Instance ();

		CSVCupCountryPaths.Instance ();

		CSVCupCountryQixie.Instance ();

		CSVCupCountryServers.Instance ();

		CSVCupCountryEvent.Instance ();

		CSVCupCountryJunjieConf.Instance ();

		CSVCupCountryTop.Instance ();

		CSVCupCountryTeamBuff.Instance ();

		CSVCupCountryQuest.Instance ();

		CSVCupCountryZengyi.Instance ();

		CSVNavNPC.Instance ();

		CSVAudioLoader.Instance ();

		CSVCardSpecial.Instance ();

		CSVChatFace.Instance ();

		CSVTrainingBookInfo.Instance ();

		CSVTrainingWarriorInfo.Instance ();

		CSVTrainingBookGridType.Instance ();

		CSVTrainingBookRefreshCost.Instance ();

		CSVSoldireTech.Instance ();

		CSVGiftPackage.Instance ();

		CSVGiftPackageCondition.Instance ();

		CSVGiftPackageRefresh.Instance ();

		CSVGiftPackageUIType.Instance ();

		CSVChangeObject.Instance ();

		CSVSkillTarget.Instance ();

		CSVCardJuexingLevel.Instance ();

		CSVCardJuexingQuality.Instance ();

		CSVCardJuexingConf.Instance ();

		CSVCardJuexingTalent.Instance ();

		CSVPlayerReturnType.Instance ();

		CSVPlayerReturnQuest.Instance ();

		CSVJianghunAccumulate.Instance ();

		CSVResProductTask.Instance ();

		CSVResProductTaskCondition.Instance ();

		CSVResProductTaskReward.Instance ();

		CSVCommonRes.Instance ();

		CSVCommonResSource.Instance ();

		CSVRegions.Instance ();

		CSVTopTeamConf.Instance ();

		CSVTopTeamSeasons.Instance ();

		CSVTopTeamServerList.Instance ();

		CSVAccumulationActivityRewardsSpecial.Instance ();

		// The last call, the 195th, paired with the last preload block. A new table needs its own
		// block in PreloadAssets, its own call here and CSV_COUNT raised by one, or the three no
		// longer agree.
		CSVStoneReset.Instance ();
	}
}
