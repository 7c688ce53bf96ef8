/*Disable the warning 108 */
#pragma warning disable 108
#pragma warning disable 649
using System.Collections.Generic;
using ProtoBuf;

namespace sanguoprotocol {
	/// <summary>
	/// One attachment of a mail: a reward of a kind (iType, 0 for none), its parameters and count.
	/// </summary>
	[TypeIndex(tyindex=89)]
	[ProtoContract]
	public class OneAttachment{
		[ProtoMember(1, IsRequired = false, Name = "iType", DataFormat = DataFormat.TwosComplement)] 
		public int iType;

		[ProtoMember(2, IsRequired = false, Name = "iParam", DataFormat = DataFormat.TwosComplement)] 
		public List<int> iParam = new List<int>();

		[ProtoMember(3, IsRequired = false, Name = "iCount", DataFormat = DataFormat.TwosComplement)] 
		public int iCount;
	}


	// FILE: Mail.cs   CMD: 352 (SC_MAIL_DETAIL_INFO)
	/// <summary>
	/// A mail: written out (sender, title, text) or made from a CSVMail row (iFormIndex) whose text
	/// takes strUltraParams; its attachments, with bit n of iGainFlag set once attachment n was taken.
	/// </summary>
	[TypeIndex(tyindex=90)]
	[ProtoContract]
	public class MailData{
		[ProtoMember(1, IsRequired = false, Name = "iMailID", DataFormat = DataFormat.TwosComplement)] 
		public uint iMailID;

		[ProtoMember(2, IsRequired = false, Name = "strMailGUID", DataFormat = DataFormat.Default)] 
		public string strMailGUID;

		[ProtoMember(3, IsRequired = false, Name = "iFormIndex", DataFormat = DataFormat.TwosComplement)] 
		public int iFormIndex;

		[ProtoMember(4, IsRequired = false, Name = "strFromName", DataFormat = DataFormat.Default)] 
		public string strFromName;

		[ProtoMember(5, IsRequired = false, Name = "strTitle", DataFormat = DataFormat.Default)] 
		public string strTitle;

		[ProtoMember(6, IsRequired = false, Name = "strText", DataFormat = DataFormat.Default)] 
		public string strText;

		[ProtoMember(7, IsRequired = false, Name = "strUltraParams", DataFormat = DataFormat.Default)] 
		public List<string> strUltraParams = new List<string>();

		[ProtoMember(8, IsRequired = false, Name = "ulSendTime", DataFormat = DataFormat.TwosComplement)] 
		public ulong ulSendTime;

		[ProtoMember(9, IsRequired = false, Name = "iReadFlag", DataFormat = DataFormat.TwosComplement)] 
		public int iReadFlag;

		[ProtoMember(10, IsRequired = false, Name = "iGainFlag", DataFormat = DataFormat.TwosComplement)] 
		public int iGainFlag;

		[ProtoMember(11, IsRequired = false, Name = "attachments", DataFormat = DataFormat.Default)] 
		public List<OneAttachment> attachments = new List<OneAttachment>();
	}


	// FILE: Mail.cs   CMD: 350 (SC_MAIL_BASE_INFO)
	[TypeIndex(tyindex=91)]
	[ProtoContract]
	public class MailDataList{
		[ProtoMember(1, IsRequired = false, Name = "mail", DataFormat = DataFormat.Default)] 
		public List<MailData> mail = new List<MailData>();
	}
}
#pragma warning restore 108
#pragma warning restore 649
