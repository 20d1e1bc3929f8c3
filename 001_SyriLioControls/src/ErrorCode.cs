/*
 * Result codes numbered zero to four, where zero means success.
 */
namespace SyriLio.Controls
{
	enum ErrorCode
	{
		eSellerate_SUCCESS = 0, 
		eSellerate_FAILURE = 1,
		eSellerate_NOENGINE= 2,
		eSellerate_CANCELED= 3,
		eSellerate_NOUPDATE= 4
	}
}
