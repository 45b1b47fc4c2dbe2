/// <summary>
/// Holds one public static string, banner_interface, that any code may reassign.
/// </summary>
public class AdsSettings {
	public static string bannerInterface = "banner_interface";
}
