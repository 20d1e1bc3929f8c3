/*
 * Declares the handler signature used for key change events.
 */
namespace SyriLio.Core {
	using System;

	public delegate void KeyChangedEventHandler(object sender, EventArgs e);

}
