/*Disable the warning 108 */
#pragma warning disable 108
#pragma warning disable 649
using System.Collections.Generic;
using ProtoBuf;

namespace sanguoprotocol {
	// FILE: Shop.cs   CMD: 7005 (MG_CG_REQ_BUY)
	/// <summary>
	/// Asks for an order of diamonds paid on the platform: the goods, how many, the price in the
	/// platform's money, the platform and zone, and a note.
	/// </summary>
	[TypeIndex(tyindex=151)]
	[ProtoContract]
	public class CSReqBuyGoods{
		[ProtoMember(1, IsRequired = false, Name = "iGoodsId", DataFormat = DataFormat.TwosComplement)] 
		public int iGoodsId;

		[ProtoMember(2, IsRequired = false, Name = "iGoodsCount", DataFormat = DataFormat.TwosComplement)] 
		public int iGoodsCount;

		[ProtoMember(3, IsRequired = false, Name = "iPlatformMoney", DataFormat = DataFormat.TwosComplement)] 
		public int iPlatformMoney;

		[ProtoMember(4, IsRequired = false, Name = "iPlatformType", DataFormat = DataFormat.TwosComplement)] 
		public int iPlatformType;

		[ProtoMember(5, IsRequired = false, Name = "iZoneID", DataFormat = DataFormat.TwosComplement)] 
		public int iZoneID;

		[ProtoMember(6, IsRequired = false, Name = "strNote", DataFormat = DataFormat.Default)] 
		public string strNote;
	}


	// FILE: Shop.cs   CMD: 7006
	/// <summary>
	/// The order the client then pays on the platform.
	/// </summary>
	[TypeIndex(tyindex=152)]
	[ProtoContract]
	public class SCRltBuyGoods{
		[ProtoMember(1, IsRequired = false, Name = "iGoodsId", DataFormat = DataFormat.TwosComplement)] 
		public int iGoodsId;

		[ProtoMember(2, IsRequired = false, Name = "iPlatformMoney", DataFormat = DataFormat.TwosComplement)] 
		public int iPlatformMoney;

		[ProtoMember(3, IsRequired = false, Name = "strCooOrderSerial", DataFormat = DataFormat.Default)] 
		public string strCooOrderSerial;
	}


	/// <summary>
	/// A gift package the server offers the player: how often it was bought, until when, and
	/// whether the player meets its condition.
	/// </summary>
	[TypeIndex(tyindex=153)]
	[ProtoContract]
	public class SCGiftPackageItem{
		[ProtoMember(1, IsRequired = false, Name = "nPackageID", DataFormat = DataFormat.TwosComplement)] 
		public int nPackageID;

		[ProtoMember(2, IsRequired = false, Name = "BoughtCount", DataFormat = DataFormat.TwosComplement)] 
		public uint BoughtCount;

		[ProtoMember(3, IsRequired = false, Name = "endTime", DataFormat = DataFormat.TwosComplement)] 
		public uint endTime;

		[ProtoMember(4, IsRequired = false, Name = "checkConditionOK", DataFormat = DataFormat.Default)] 
		public bool checkConditionOK;
	}


	// FILE: Shop.cs   CMD: 90 (SC_GIFT_PACKAGE)
	[TypeIndex(tyindex=154)]
	[ProtoContract]
	public class SCGiftPackgeAsset{
		[ProtoMember(1, IsRequired = false, Name = "giftItems", DataFormat = DataFormat.Default)] 
		public List<SCGiftPackageItem> giftItems = new List<SCGiftPackageItem>();
	}


	// FILE: Shop.cs   CMD: 91 (SC_GIFT_PACKAGE_REQ)
	[TypeIndex(tyindex=155)]
	[ProtoContract]
	public class GiftPackageReq{
		[ProtoMember(1, IsRequired = false, Name = "nPackageID", DataFormat = DataFormat.TwosComplement)] 
		public int nPackageID;
	}
}
#pragma warning restore 108
#pragma warning restore 649
