/*
 * Runs a set of tamper checks over one device's measured values and records an entry for each
 * check that fails. checkAndSetUserManErrs runs five private checks in turn. Each check looks up
 * its limits in AppContext tables by device type or by an identifier from ControllContext, then
 * reads the part of a measured string before '*'. Failures are added to the device with
 * addErrUserManip and some passes remove entries with remErrUserManip. The checks share the
 * scratch fields below, so each one overwrites what the previous one left there.
 */
using System;
using System.Collections.Generic;

using app2.contextContr;
using app2.dataManipulation;

namespace app2.utils
{
    /// <summary>
    /// Error chechker - constains methods for error and statuses checking
    /// </summary>
    class CheckErrs
    {
        /// <summary>
        /// Scratch fields reused by every check; their values mean nothing between calls and are
        /// reassigned before each use.
        /// </summary>
        private string tempKey1;
        private string tempKey2;
        private float tempFl1;
        private float tempFl2;
        private object[] config;
        private Boolean tempBl;

        /// <summary>
        /// Instance of service class 
        /// </summary>
        public static CheckErrs InstaceChE = new CheckErrs();

        /// <summary>
        /// Private constructor, so the static InstaceChE is the only instance.
        /// </summary>
        private CheckErrs()
        {
        }

        /// <summary>
        /// Checks status flag. Dependice device type and setting values
        /// </summary>
        /// <param name="devMOTemp">Controlled device</param>
	    public void checkAndSetUserManErrs(DeviceMO devMOTemp)
	    {
            // The result starts as pass. Each check is combined with the non-short-circuiting &=,
            // so all five run even after one fails, and each still adds or removes its own
            // entries.
            tempBl = true;
            tempBl &= checkUserManip_ConcumptionDiffs(devMOTemp);
            tempBl &= checkUserManip_Backflow(devMOTemp);
            tempBl &= checkUserManip_NonZeroVals(devMOTemp);
            tempBl &= checkUserManip_WmRemoved(devMOTemp);
            tempBl &= checkUserManip_Unmount(devMOTemp);
            
            // If any check failed, the device status is set. Only when all five pass is the
            // manipulation display reset.
            if (!tempBl)
            {
                devMOTemp.MeasureStatus = MeasureStatus.ErrUserManipValueOK;
            }
            else
            {
                devMOTemp.resetDisplyUserManipulation();
            }

        }

        /// <summary>
        /// Checks the concumption different between two measures. Alarm if to high
        /// (new - old) > limit value.
        /// </summary>
        /// <param name="devMOTemp">Controlled device</param>
	    private bool checkUserManip_ConcumptionDiffs(DeviceMO devMOTemp)
        {
            // Any exception, such as a bad cast of config or a parse failure, is swallowed, and
            // the method falls through to return true, so an unreadable value counts as a pass.
            try
            {
                // is device considered for this alarm?
                if (AppContext.ERR_USER_MAX_CONSUMPT_DIFF.ContainsKey(devMOTemp.DeviceType))
                {
                    // read key config
                    config = AppContext.ERR_USER_MAX_CONSUMPT_DIFF[devMOTemp.DeviceType];
                    // config[0] is a key prefix and config[1] the first index. For prefix P with
                    // config[1]=1 and config[2]=4, the first key is P1 and the loop compares P2
                    // with P1, then P3 with P2.
                    tempKey2 = (string) config[0] + ((int) config[1]);

                    // how many VAR MEASUREs to check and first VAR MEASURE value
                    if (devMOTemp.MeasureValues.ContainsKey(tempKey2))
                    {
                        // Only the text before the first '*' is parsed, using the application's
                        // number format.
                        tempFl2 = float.Parse(devMOTemp.MeasureValues[tempKey2].Split('*')[0],
                                              AppContext.InstanceAC.NFI);
                        // The upper bound config[2] is exclusive.
                        for (int i = (((int) config[1]) + 1); i < ((int) config[2]); i++)
                        {
                            // old
                            tempKey1 = tempKey2;
                            // new
                            tempKey2 = (string) config[0] + i;

                            // Comparisons stop once a parsed value is zero or below, because
                            // tempFl2 then never changes. If a key is missing, tempFl2 keeps the
                            // last parsed value, so the next present key is compared against it.
                            if (tempFl2 > 0 && devMOTemp.MeasureValues.ContainsKey(tempKey2))
                            {
                                tempFl1 = tempFl2;
                                // new
                                tempFl2 = float.Parse(devMOTemp.MeasureValues[tempKey2].Split('*')[0],
                                                      AppContext.InstanceAC.NFI);
                                // The setting is scaled by 1/1000. With ActualVal 500 the limit is
                                // 0.5, so readings 10.2 then 10.9 give 0.7 and raise an error.
                                if ((tempFl2 - tempFl1) >
                                    (AppContext.InstanceAC.SettingConsumpDiff.ActualVal/1000f))
                                {
                                    // The first excessive difference ends the check, and later
                                    // pairs are not examined.
                                    devMOTemp.addErrUserManip((tempFl2 - tempFl1) + " (" + tempKey2 + " - " +
                                                              tempKey1 + ")", "Veliký rozdíl spotřeby");
                                    return false;
                                }
                                else
                                {
                                    // Removal uses the same text format as addErrUserManip, so it
                                    // only matches an entry built from an identical difference and
                                    // key pair.
                                    devMOTemp.remErrUserManip((tempFl2 - tempFl1) + " (" + tempKey2 + " - " +
                                                              tempKey1 + ")");
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // Reached when the type is not configured, no pair exceeds the limit, or an exception
            // occurred.
            return true;
        }

        /// <summary>
        /// Back flow controll
        /// </summary>
        /// <param name="devMOTemp">Controlled device</param>
        private bool checkUserManip_Backflow(DeviceMO devMOTemp)
        {
            // Same swallow-and-pass behaviour as the consumption check.
            try
            {
                // depends on device type and setting values
                string modIdent = ControllContext.InstanceCC.getIfModifiedID(devMOTemp.DeviceType,
                                                                             AppContext.ERR_USER_BACK_FLOW);
                // A null or empty identifier means this device type has no back-flow rule, and the
                // check passes.
                if (!string.IsNullOrEmpty(modIdent))
                {
                    // At least three config entries are required here, although only config[0],
                    // the measured key, is read.
                    if ((config = AppContext.ERR_USER_BACK_FLOW[modIdent]) != null && config.Length > 2)
                    {
                        // read key & compare the value
                        tempKey2 = (string) config[0];
                        if (devMOTemp.MeasureValues.ContainsKey(tempKey2))
                        {
                            tempFl2 = float.Parse(devMOTemp.MeasureValues[tempKey2].Split('*')[0],
                                                  AppContext.InstanceAC.NFI);
                            // The back-flow setting is also in thousandths: ActualVal 200 means
                            // anything above 0.2 fails.
                            if (tempFl2 > (AppContext.InstanceAC.SettingBackFlow.ActualVal/1000f))
                            {
                                // The message uses the full measured string, including any text
                                // after '*'.
                                devMOTemp.addErrUserManip(devMOTemp.MeasureValues[tempKey2] + " (" + tempKey2 + ")",
                                                          "Veliký zpětný průtok");
                                return false;
                            }
                            else
                            {
                                // Called only when the value is within the limit, to clear an
                                // earlier entry with the same text.
                                devMOTemp.remErrUserManip(devMOTemp.MeasureValues[tempKey2] + " (" + tempKey2 + ")");
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // A missing key or rule counts as a pass.
            return true;
        }

        /// <summary>
        /// Water meter moved > threshold
        /// </summary>
        /// <param name="devMOTemp">Controlled device</param>
        private bool checkUserManip_WmRemoved(DeviceMO devMOTemp)
        {
            // Uses the same lookup pattern as the back-flow check, with its own table.
            try
            {
                // depends on device type and setting values
                string modIdent = ControllContext.InstanceCC.getIfModifiedID(devMOTemp.DeviceType,
                                                                             AppContext.ERR_USER_WM_REMOVED_TIME);
                if (!string.IsNullOrEmpty(modIdent))
                {
                    // Requires at least three config entries, but only config[0] is used.
                    if ((config = AppContext.ERR_USER_WM_REMOVED_TIME[modIdent]) != null && config.Length > 2)
                    {
                        tempKey2 = (string) config[0];
                        if (devMOTemp.MeasureValues.ContainsKey(tempKey2))
                        {
                            // The text before '*' is turned into seconds by
                            // Utils.getSecondsFrom_C38.
                            int timeSeconds = Utils.getSecondsFrom_C38(devMOTemp.MeasureValues[tempKey2].Split('*')[0]);
                            // Unlike the flow checks, the seconds are compared with the setting
                            // unscaled.
                            if (timeSeconds > AppContext.InstanceAC.SettingWmRemoved.ActualVal)
                            {
                                devMOTemp.addErrUserManip(
                                    devMOTemp.MeasureValues[tempKey2] + " (" + tempKey2 + ")",
                                    "Porušení elektronické plomby");
                                return false;
                            }
                            else
                            {
                                devMOTemp.remErrUserManip(devMOTemp.MeasureValues[tempKey2] + " (" + tempKey2 + ")");
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // Passes when no rule, key or excess time is found, or on an exception.
            return true;
        }

        /// <summary>
        /// Controll of non zero variables (in configuration)
        /// </summary>
        /// <param name="devMOTemp">Controlled device</param>
        private bool checkUserManip_NonZeroVals(DeviceMO devMOTemp)
        {
            // This check keeps its own local result rather than the shared fields.
            Dictionary<string, string> tempDict;
            string tempStr;
            // Unlike the other checks, this one does not stop at the first hit. It reports every
            // configured key that fails, and it never removes entries.
            Boolean tempBool = true;
            try
            {
                // check if device type exist
                if (AppContext.ERR_USER_CHECK_NON_ZERO.ContainsKey(devMOTemp.DeviceType) &&
                    (tempDict = AppContext.ERR_USER_CHECK_NON_ZERO[devMOTemp.DeviceType]) != null)
                {
                    // has at least one valid error to controll
                    foreach (string key in tempDict.Keys)
                    {
                        // Keys from the configuration that the device did not report are skipped.
                        if (devMOTemp.MeasureValues.ContainsKey(key))
                        {
                            tempStr = devMOTemp.MeasureValues[key];
                            // error found
                            if (tempStr.Split('*')[0].IndexOfAny(AppContext.FILTER_NON_ZERO) > -1)
                            {
                                // The description comes from the dictionary value for that key,
                                // with the key appended in brackets.
                                devMOTemp.addErrUserManip(tempStr, tempDict[key] + "(" + key + ")");
                                tempBool = false;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // An exception part-way through still returns whatever result was reached before it.
            return tempBool;
        }

        /// <summary>
        /// Device was unmounted
        /// </summary>
        /// <param name="devMOTemp">Controlled device</param>
        private bool checkUserManip_Unmount(DeviceMO devMOTemp)
        {
            try
            {
                // config[0] is the measured key, config[1] an int bit mask and config[2] the
                // message text; fewer than three entries skip the check.
                if (AppContext.ERR_USER_RTN_DOWN_LOG_AND.ContainsKey(devMOTemp.DeviceType) &&
                    (config = AppContext.ERR_USER_RTN_DOWN_LOG_AND[devMOTemp.DeviceType]) != null
                    && config.Length > 2 && devMOTemp.MeasureValues.ContainsKey((string) config[0]))
                {
                    tempKey2 = (string) config[0];
                    // This is parsed with int.Parse and the current culture, not the NFI format,
                    // so a decimal string throws and the check passes.
                    int valTemp = int.Parse(devMOTemp.MeasureValues[tempKey2].Split('*')[0]);
                    // Any shared bit fails the check: value 6 with mask 2 gives 2, which is above
                    // 0.
                    if ((valTemp & (int) config[1]) > 0)
                    {
                        // A passing value removes nothing, so an entry added earlier by this check
                        // is not cleared here.
                        devMOTemp.addErrUserManip(devMOTemp.MeasureValues[tempKey2] + " (" + tempKey2 + ")",
                                                  (string) config[2]);
                        return false;
                    }
                }
            }
            catch (Exception)
            {
            }
            // Reached when the rule is absent, no mask bit is set, or parsing failed.
            return true;
        }
    }
}
