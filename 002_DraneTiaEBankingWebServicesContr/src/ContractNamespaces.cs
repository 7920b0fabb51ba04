/*
 * XML namespace strings that place each data and service contract in a versioned area.
 */
namespace DraneTia.EBanking.WebServices.Contracts_2013_01
{
	public static class ContractNamespaces
	{
		public const string BaseNamespace = "http://ebanking.dranetia.com/";
		public const string Version = "2013/01/";
		/// <summary>
		/// All area namespaces extend Root; as const values they are compiled into callers, which
		/// must be rebuilt after a change.
		/// </summary>
		public const string Root = BaseNamespace + Version;
		public const string Licensing = Root + "licensing";
		public const string BankStatements = Root + "bankaccounts";
		public const string BankOrders = Root + "bankorders";
		public const string Registration = Root + "registration";
		public const string BackOffice = Root + "backoffice";
		public const string Reports = Root + "reports";
		public const string SharedInstallation = Root + "sharedinstallation";
	}
}
