// Stand-in for the eSellerate billing and licence controls (ESELLERATECONTROL350Lib and
// ESELLERATECONTROL365Lib). It always answers unpaid: a purchase never completes, every serial
// number is refused and no update is offered.
namespace ESELLERATECONTROL350Lib
{
	public interface eSeller
	{
		int Purchase(string publisherID, string productID, string affiliateID, string url, string title,
			string takeOverUrl, int test, string login, string password, string affiliate, string email, string custom);
		int CheckForUpdate(string publisherID, string productID, string productCode, string url, string title,
			string takeOverUrl, int test, string login, string password, string affiliate, string email, string custom);
		int GetSerialNumberCount();
		string GetSerialNumber(int index);
		int GetFileLocationCount();
		string GetFileLocation(int index);
		int LaunchUpdate(string location, string executablePath);
	}

	public class eSellerClass : eSeller
	{
		/// <summary>The purchase did not complete (-1).</summary>
		public int Purchase(string publisherID, string productID, string affiliateID, string url, string title,
			string takeOverUrl, int test, string login, string password, string affiliate, string email, string custom)
		{
			return -1;
		}

		/// <summary>No update (4, eSellerate_NOUPDATE).</summary>
		public int CheckForUpdate(string publisherID, string productID, string productCode, string url, string title,
			string takeOverUrl, int test, string login, string password, string affiliate, string email, string custom)
		{
			return 4;
		}

		public int GetSerialNumberCount()
		{
			return 0;
		}

		public string GetSerialNumber(int index)
		{
			return "";
		}

		public int GetFileLocationCount()
		{
			return 0;
		}

		public string GetFileLocation(int index)
		{
			return "";
		}

		public int LaunchUpdate(string location, string executablePath)
		{
			return -1;
		}

		/// <summary>Every serial number is refused (negative).</summary>
		public int ValidateSerialNumber(string serialNumber, string email, string machineID, string publisherKey)
		{
			return -1;
		}
	}
}

namespace ESELLERATECONTROL365Lib
{
	public class eSellerClass : ESELLERATECONTROL350Lib.eSellerClass
	{
	}
}
