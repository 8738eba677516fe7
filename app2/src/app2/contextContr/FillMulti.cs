/*
 * Byte-backed four-state fill level: undefined, empty, half or full.
 */
using System;
using System.Windows.Forms;

namespace app2.contextContr
{
	enum FillMulti:byte{NotDefined,Empty,Half,Full} 
}
