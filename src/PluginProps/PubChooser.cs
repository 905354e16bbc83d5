/*
 * Kind of device a banner is meant for: a tablet when PluginScript.isTablet says so, else a phone.
 */
namespace PluginProps
{
	public static class PubChooser
	{
		public enum DeviceType
		{
			PHONE,
			TABLET,
		}

		public static DeviceType getDeviceType()
		{
			return PluginScript.isTablet() ? DeviceType.TABLET : DeviceType.PHONE;
		}
	}
}
