/*
 * Outcomes of an in-app purchase attempt, from no payment to bought, failed or restored.
 */
using UnityEngine;


namespace PluginProps
{
public enum InAppType
{
	InAppNoPayment = 0x00000000,
	InAppNoWantToBuy = 0x00000001,
	InAppWantToBuy = 0x00000002,
	InAppBuyed = 0x00000006,
	InAppFailed = 0x00000003,
	InAppRestored = 0x00000004,
	InAppRestoredFailed = 0x00000005,
}
}
