using System;
using System.Windows.Forms;
using app2.contextContr;
using app2.dataManipulation;
using app2.utils;
using storageUtils;
using storageUtils.Properties;

namespace app2.contextContr
{
	/// <summary>
	/// Implemented by forms that show progress; Invoke lets callers marshal updates to the UI
	/// thread.
	/// </summary>
	public interface DisplayStateMyI
	{
		object Invoke(Delegate method);
		void updateMy(StateHolderMy info);
		void setFinalReport(StateHolderMy info);
	}

	/// <summary>
	/// Screens in order; the trailing comments give their display colours.
	/// </summary>
	internal enum StateScreen{
		NotDefined,
		NotDownloaded, // blue
		Downloaded,// friday
		Filter,// grey
		StreetNames,// medium yellow
		StreetNumbers, // cyan
		FlatNumbers,
		MeasureDevices, // red
		MeasureMain, // dark red,
		MeasureDetail, // brown
		InsideMeasure_dev,
		InsideMeasure_mainVal,
		InsideMeasure_detail,
	}
	
	enum MeasureStatus{
		Ok,
		Manual,
		ChangedRF,
		ErrValueOK,
		ErrUserManipValueOK,
		Exported, // after export
		ServiceCmdOK, // after serviceCommand
		/// <summary>
		/// Values from Error_dev on are fixed explicitly, so keep these numbers stable when adding
		/// members.
		/// </summary>
		Error_dev=7,
		Error_conn=8,
		Error_signal=9,
		Error_usr=10,
		Error_AddrId=11,
		Error_RfAddr=12,
		/// <summary>
		/// Not passed: the value was not read or communication stopped early.
		/// </summary>
		NotCompleted=14,// => value not read or communication stopped before, in this case measure is considered not passed
		Attempted=15, // proched be alespon jeden pokus o mereni
		NotDefined=17,
		NotMeasured=18,
	}
	
}
