/*
 * Exposes static entry points that forward to native functions resolved through "__Internal",
 * which links them into the iOS player itself. Each public method checks that the runtime platform
 * is IPhonePlayer and otherwise returns without doing anything, so calls from the editor or other
 * platforms do nothing. The x and y values pass through unchanged.
 */
using System.Runtime.InteropServices;
using UnityEngine;


public class JALTELIO_BulkyServices
{

	/// <summary>
	/// These externs have no managed body, and a call where the native symbol is not linked fails
	/// when it is made. That is why only the platform-guarded wrappers below invoke them.
	/// </summary>
	[DllImport("__Internal")]
	private static extern void _JALTELIOBulkyServices_showBulkyChannel(int x, int y);


	[DllImport("__Internal")]
	private static extern void _JALTELIOBulkyServices_hideBulkyChannel();

	[DllImport("__Internal")]
	private static extern void _JALTELIOBulkyServices_buyItem(int itemid, int quantity, int x, int y);

	[DllImport("__Internal")]
	private static extern void _JALTELIOBulkyServices_buyItemDirectly();

	[DllImport("__Internal")]

	private static extern void _JALTELIOBulkyServices_OpenBulkyChannel();

	public static void showBulkyChannel(int x, int y){
		if (Application.platform==RuntimePlatform.IPhonePlayer) {
			_JALTELIOBulkyServices_showBulkyChannel (x, y);
		}
	}
		

	public static void hideBulkyChannel(){
		if (Application.platform==RuntimePlatform.IPhonePlayer) {
			_JALTELIOBulkyServices_hideBulkyChannel ();
		}
	}

	public static void buyItem(int itemid, int quantity, int x, int y){
		if (Application.platform==RuntimePlatform.IPhonePlayer) {
			_JALTELIOBulkyServices_buyItem (itemid, quantity, x, y);
		}
	}
	public static void buyItemDirectly(){
		if (Application.platform==RuntimePlatform.IPhonePlayer) {
			_JALTELIOBulkyServices_buyItemDirectly ();
		}
	}
	public static void OpenBulkyChannel(){
		if (Application.platform==RuntimePlatform.IPhonePlayer) {
			_JALTELIOBulkyServices_OpenBulkyChannel ();
		}
	}
}
