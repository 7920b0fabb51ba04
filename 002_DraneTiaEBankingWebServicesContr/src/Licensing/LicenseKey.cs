/*
 * Value-equal license key: two instances are equal when both AppId and Code match.
 */
using System;
using System.Runtime.Serialization;

namespace DraneTia.EBanking.WebServices.Contracts_2013_01.Licensing
{
	[Serializable]
	[DataContract(Namespace = "http://ebanking.dranetia.com/2013/01/licensing")]
	public class LicenseKey
	{
		[DataMember]
		public virtual string Code { get; set; }
		[DataMember]
		public virtual string AppId { get; set; }

		public override bool Equals(object obj)
		{
			var otherKey = obj as LicenseKey;

			// Null or a non-LicenseKey falls back to reference equality and compares unequal.
			if(otherKey == null)
				return base.Equals(obj);
			return AppId == otherKey.AppId && Code == otherKey.Code;
		}

		public override int GetHashCode()
		{
			// Uses the same fields as Equals, treating null as 0, so equal keys hash alike.
			return (AppId == null ? 0 : AppId.GetHashCode()) ^ (Code == null ? 0 : Code.GetHashCode());
		}
	}
}
