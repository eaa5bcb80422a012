/*
 * Declares two dialog modes, numbered 0 and 1 by their order.
 */
using UnityEngine;

//-----------------------------------
// Facebook Login 
//-----------------------------------

namespace NativeDialogModes
{
	public enum eModes
	{
		WEBVIEW_DIALOG_MODE,
		FAST_APP_SWITCH_SHARE_DIALOG,			
	};
}
