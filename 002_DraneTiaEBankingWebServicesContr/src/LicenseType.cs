/*
 * [Flags] bit set of license capabilities; composite members overlap, e.g. Windows is 0x1001
 * including the NeedsActivation bit, so test with HasFlag rather than equality.
 */
using System;
using System.Runtime.Serialization;

namespace DraneTia.EBanking.WebServices.Contracts_2013_01
{
	[DataContract(Namespace = "http://ebanking.dranetia.com/2013/01/")]
	[Flags]
	public enum LicenseType
	{
		[EnumMember]
		NotSupported = 0x00000000,
		[EnumMember]
		Windows = 0x00000001 | NeedsActivation,
		[EnumMember]
		Go = 0x00006002,
		[EnumMember]
		Asp = 0x00005004,
		[EnumMember]
		Ccb = 0x00005008,
		[EnumMember]
		Generic = 0x00000800,
		[EnumMember]
		NeedsActivation = 0x00001000,
		[EnumMember]
		SharedInstallation = 0x00002000,
		[EnumMember]
		Online = 0x00004000,
	}
}
