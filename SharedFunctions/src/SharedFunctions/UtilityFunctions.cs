using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Text.RegularExpressions;
using System.Reflection;
using System.Xml.Serialization;
using Microsoft.Win32;
using _FC_ENUMS;
using _FS_ENUMS;

namespace SharedFunctions
{
    /// <summary>
    /// Stateless helpers. There are no fields, so calls share no state.
    /// </summary>
    public static class UtilityFunctions
    {
        /// <summary>
        /// Translates the nContType eCONTROL_TYPE to the corresponding string
        /// </summary>
        /// <param name="nContType">eCONTROL_TYPE to translate</param>
        /// <returns>The  Short string version of the Control Type</returns>
        public static string TranslateControlType(_FS_ENUMS.eCONTROL_TYPE nContType)
        {
            string translatedMapping = string.Empty;
            // The position in this array is the eCONTROL_TYPE value, so CtFc (0) gives "fi" and
            // CtFcLoose (5) gives "loose". Reordering the enum or this array changes every
            // mapping.
            string[] controlMappings = { "fi", "im", "voltage", "none", "none", "loose" };

            // CtUseAvailable (-1) fails this check, as does any value from 6 upward such as
            // CtFcNotSupplied. Both return an empty string.
            if ((int)nContType < controlMappings.Count() && (int)nContType >= 0)
            {
                translatedMapping = (controlMappings[(int)nContType]);
            }

            return translatedMapping;
        }

        /// <summary>
        /// Translates the nErr eFS_ERROR code to a Success message
        /// </summary>
        /// <param name="nErr">The eFS_ERROR code to translate</param>
        /// <returns>The corresponding string Success message</returns>
        public static string TranslateSuccessFlag(_FS_ENUMS.eFS_ERROR nErr)
        {
            string successFlag = string.Empty;
            // Each message sits at the index equal to its eFS_ERROR value, so ErrOk (0) reads
            // "Pass". A new error code needs its message inserted at the same position here.
            string[] status = { "Pass", "AHU casing is too small for the fan", "Input XML is badly formed",
                          "Operating point is below minimum surge line", "Operating point is above maximum surge line",
                          "Taper hub not available for this fan", "No Suitable Motor Found",
                          "Fan did not converge", "Maximum RPM for this fan has been exceeded",
                          "Selected RPM is less the the minimum for this fan",
                          "KW is greater than the maximum allowed for this fan",
                          "KW is less  than the maximum allowed for this fan",
                          "No fan found to meet size criteria or construction",
                          "Invalid environment entered", "Invalid controller type entered",
                          "Integral motor is not available with ATEX fans", "Invalid motor selection method entered",
                          "Invalid selection type entered", "Invalid inlet screen option entered",
                           "Invalid hub type entered", "Data File Not Found",
                          "Taper Hub not available with ATEX Fans", "Invalid Customer Password Entered",
                           "Invalid connection method entered or invalid AHU width and or height entered",
                           "Invalid thermistor selection entered",
                           "Invalid starting time calculation method entered",
                          "Invalid - Min fan size greater than max fan size", "Invalid fan minimum or maximum value entered",
                          "Motor type requested is not available", "Invalid motor phase, frequency or voltage entered",
                          "Temperature entered is invalid for this fan", "Elevation should be between 0 and 4000m",
                          "The operating frequency should be 10-100Hz or enter 0 for optimum",
                          "Input air density or calculated air density should be between 0.5 and 2 kg/m3",
                          "Motor Selection Margin cannot be negative", "An invalid model code has been entered",
                          "Linked motor code not found in Motor Table Check Voltage", "EC Motors Construction(2,3) must use Voltage Control(2)",
                          "The selected operating frequency for this motort is invalid",
                          "Incorrect Data file version", "Unable to load the data warehouse DLL",
                          "Error loading functions from the Data Warehouse DLL","Motor Failed - Less than part load limit", "Motor Failed - Controller not allowed with 2 speed motors", "Motor Failed - Motor not valid with speed selection", "Invalid STYR option given", "Negative pressure calculated - invalid inputs", "Unable to select using constant airlfow", "Handing type not available - please use 0 for not defined", "Ducted inlet/Ducted outlet(3) is the only available duct type", "Enter Either Total OR Static pressure not both", "Belt drive not available with clutch option", "Clutch only allowed with GX fan", "Constant Airflow Only Allowed with Clutch Drive", "LF Wheel type not allowed with Clutch Drive", "Connection method not allowed with Clutch Drive", "Incorrect version for the Motor data file", "Freq is not allowed" ,"Unspecified Error" , "Unspecified Error" , "Unspecified Error" , "Unspecified Error" , "Unspecified Error" , "Cannot selection motor with Freq Conv. Attached" , "Unspecified Error" , "Unspecified Error" , "Unspecified Error" , "Missing custom motor data" ,
                          "Three speed control is not available with ATEX fans" , "EC fans require a control" , "Operating point is outside the fan's low airflow limit" , "Operating point is outside the fan's high airflow limit" , "Motor data not available" , "Thermistor option not available for this motor"
                          };

            // Values past the end of the table, such as ErrUndefined (99), return an empty string
            // instead of a message.
            if ((int)nErr < status.Count())
            {
                successFlag = status[(int)nErr];
            }

            return successFlag;
        }

        /// <summary>
        /// Gets an integer registry entry from the local machine
        /// </summary>
        /// <param name="subKeyPath">Subkey path under HKEY_LOCAL_MACHINE.</param>
        /// <param name="valueName">Name of the value inside the subkey.</param>
        /// <param name="defaultValue">Default value.</param>
        /// <returns>Int</returns>
        public static int GetRegistryEntry(string subKeyPath, string valueName, int defaultValue)
        {
            // subKeyPath is under HKEY_LOCAL_MACHINE, and valueName names the value inside it.

            // OpenSubKey without a writable flag opens the key read-only. It returns null when the
            // subkey is absent, which leaves defaultValue as the result.
            using (RegistryKey regkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(subKeyPath))
            {
                if (regkey != null)
                {
                    // When the subkey exists without valueName, defaultValue stays the result. The
                    // stored value must be a DWORD, because any other kind fails this cast with
                    // InvalidCastException.
                    defaultValue = (int)((regkey.GetValue(valueName, defaultValue)));
                }
            }

            return defaultValue;
        }

        /// <summary>
        /// Method to check if the given ID is present in the list
        /// </summary>
        /// <param name="lFanID">The l fan ID.</param>
        /// <param name="adwFanIDs">The ADW fan I ds.</param>
        /// <returns></returns>
        public static bool IsNumberIdInArray(long lFanID, List<long> adwFanIDs)
        {
            // This is a linear scan, so cost grows with the list length. An empty list gives
            // false, and a null list throws.
            bool alreadyPresent = false;

            // Check if the Fan is Already Present in the Array List
            int ncounter;
            for (ncounter = 0; ncounter < adwFanIDs.Count; ncounter++)
            {
                if (lFanID == adwFanIDs[ncounter])
                {
                    alreadyPresent = true;
                    break;
                }
            }
            return alreadyPresent;
        }

        /// <summary>
        /// Gets the corresponding _FS_ENUMS.eYES_NO value from Yes or No
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>_FS_ENUMS.eYES_NO</returns>
        public static _FS_ENUMS.eYES_NO GetYesNoFromText(string text)
        {
            // Matches the XmlEnum codes "Yes" and "No", ignoring case. Any other text, including
            // null or empty, throws ArgumentException from GetCode.
            return GetCode<_FS_ENUMS.eYES_NO>(text);
        }

        /// <summary>
        /// Gets the corresponding _FS_ENUMS.eCONTROL_TYPE from Control
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>_FS_ENUMS.eCONTROL_TYPE</returns>
        public static _FS_ENUMS.eCONTROL_TYPE GetControlFromID(string text)
        {
            return GetCode<_FS_ENUMS.eCONTROL_TYPE>(text);
        }

        /// <summary>
        /// Gets the corresponding _FS_ENUMS.eCONNECTION_METHOD from ConnectionMethod
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>_FS_ENUMS.eCONNECTION_METHOD</returns>
        public static _FS_ENUMS.eCONNECTION_METHOD GetConnectionMethodFromID(string text)
        {
            return GetCode<_FS_ENUMS.eCONNECTION_METHOD>(text);
        }

        /// <summary>
        /// Gets the corresponding _FS_ENUMS.eENVIRONMENT from Environment
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>_FS_ENUMS.eENVIRONMENT</returns>
        public static _FS_ENUMS.eENVIRONMENT GetEnvironmentFromID(string text)
        {
            return GetCode<_FS_ENUMS.eENVIRONMENT>(text);
        }

        /// <summary>
        /// Gets the corresponding _FS_ENUMS.eTHERMISTOR from Thermistor
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>_FS_ENUMS.eTHERMISTOR</returns>
        public static _FS_ENUMS.eTHERMISTOR GetThermistorFromID(string text)
        {
            return GetCode<_FS_ENUMS.eTHERMISTOR>(text);
        }

        /// <summary>
        /// Gets the corresponding _FS_ENUMS.eHUB_TYPE from Hub
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>_FS_ENUMS.eHUB_TYPE</returns>
        public static _FS_ENUMS.eHUB_TYPE GetHubTypeFromID(string text)
        {
            return GetCode<_FS_ENUMS.eHUB_TYPE>(text);
        }

        /// <summary>
        /// Gets the corresponding _FS_ENUMS.eFAN_CONSTRUCTION from FanConstruction
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>_FS_ENUMS.eFAN_CONSTRUCTION</returns>
        public static _FS_ENUMS.eFAN_CONSTRUCTION GetFanConstructionFromID(string text)
        {
            // "NotDef" gives FcGmebVert, the only construction with that code.
            return GetCode<_FS_ENUMS.eFAN_CONSTRUCTION>(text);
        }

        /// <summary>
        /// Parses the bool as int.
        /// </summary>
        /// <param name="valueIn">The value in.</param>
        /// <returns>int (0,1)</returns>
        public static int ParseBoolAsInt(string valueIn)
        {
            int value = 0;

            if (!string.IsNullOrEmpty(valueIn))
            {
                // The test is case-sensitive and substring-based. "True" and "IsTrue" give 1,
                // while "true", "yes" and " 1" give 0. Null or empty gives 0.
                if (valueIn.Contains(Boolean.TrueString) || valueIn == "1")
                {
                    value = 1;
                }
            }

            return value;
        }

        /// <summary>
        /// Parses the bool as bool.
        /// </summary>
        /// <param name="valueIn">The value in.</param>
        /// <returns>bool</returns>
        public static bool ParseBoolAsBool(string valueIn)
        {
            bool value = false;

            if (!string.IsNullOrEmpty(valueIn))
            {
                // Same rule as ParseBoolAsInt: "True" anywhere in the text, or exactly "1", gives
                // true. "true" gives false.
                if (valueIn.Contains(Boolean.TrueString) || valueIn == "1")
                {
                    value = true;
                }
            }

            return value;
        }

        /// <summary>
        /// Parses the integer.
        /// </summary>
        /// <param name="valueIn">The value in.</param>
        /// <returns>int</returns>
        public static int ParseInteger(string valueIn)
        {
            int value = 0;

            // if the value contains a number then turn into a number else return 0
            string newString = Regex.Replace(valueIn, @"[^-.0-9]", "");

            // The stripped text must still be a whole number. "1.5" or a lone "-" makes int.Parse
            // throw FormatException, and values beyond int range throw OverflowException. Null
            // input throws from Regex.Replace before this point.
            if (!string.IsNullOrEmpty(newString))
            {
                value = int.Parse(newString);
            }

            return value;
        }

        /// <summary>
        /// Parses the float.
        /// </summary>
        /// <param name="valueIn">The value in.</param>
        /// <returns>float</returns>
        public static float ParseFloat(string valueIn)
        {
            float value = 0;

            if (!string.IsNullOrEmpty(valueIn))
            {
                // Parsed with the current thread culture, so the decimal and group separators
                // follow that culture. Non-numeric text throws FormatException, and null or empty
                // returns 0.
                value = float.Parse(valueIn);
            }

            return value;
        }

        /// <summary>
        /// Parses the double.
        /// </summary>
        /// <param name="valueIn">The value in.</param>
        /// <returns>double</returns>
        public static double ParseDouble(string valueIn)
        {
            double value = 0;

            if (!string.IsNullOrEmpty(valueIn))
            {
                // Same culture rule and exceptions as ParseFloat, with null or empty returning 0.
                value = double.Parse(valueIn);
            }

            return value;
        }

        /// <summary>
        /// Gets the corresponding _FS_ENUMS.eYES_NO value from an integer
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>_FS_ENUMS.eYES_NO</returns>
        public static _FS_ENUMS.eYES_NO GetBoolFromNumber(string text)
        {
            // Any whole number above zero is Yes, while "0", negatives and text without digits are
            // No. ParseInteger's exceptions pass through, so "1.0" throws.
            if (ParseInteger(text) <= 0)
            {
                return _FS_ENUMS.eYES_NO.No;
            }
            else
            {
                return _FS_ENUMS.eYES_NO.Yes;
            }
        }

        /// <summary>
        /// Convert from an array to a acoustic bands structure
        /// </summary>
        /// <param name="soundToTransfer">double array values to add to a AcousticBands structure</param>
        /// <param name="outletSound">AcousticBands structure which is populated from the values added from soundToTransfer</param>
        public static void ConvertToSoundBands(double[] soundToTransfer, ref AcousticBands outletSound)
        {
            // Copies indexes 0 to 7 into Val0 to Val7 in order. The array needs at least 8
            // elements or this throws IndexOutOfRangeException, and elements past index 7 are
            // ignored.
            for (int i = 0; i < 8; i++)
            {
                switch (i)
                {
                    case 0:
                        outletSound.Val0 = soundToTransfer[i]; break;
                    case 1:
                        outletSound.Val1 = soundToTransfer[i]; break;
                    case 2:
                        outletSound.Val2 = soundToTransfer[i]; break;
                    case 3:
                        outletSound.Val3 = soundToTransfer[i]; break;
                    case 4:
                        outletSound.Val4 = soundToTransfer[i]; break;
                    case 5:
                        outletSound.Val5 = soundToTransfer[i]; break;
                    case 6:
                        outletSound.Val6 = soundToTransfer[i]; break;
                    case 7:
                        outletSound.Val7 = soundToTransfer[i]; break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Convert from a acoustic bands structure to an array
        /// </summary>
        /// <param name="sound">AcousticBands structure</param>
        /// <returns>Array filled with values from the sound AcousticBands structure</returns>
        public static double[] ConvertSoundToArray(AcousticBands sound)
        {
            // Always returns 8 bands, Val0 at index 0 through Val7 at index 7, mirroring
            // ConvertToSoundBands.
            double[] doubSound = new double[8];

            for (int i = 0; i < 8; i++)
            {
                switch (i)
                {
                    case 0:
                        doubSound[i] = sound.Val0; break;
                    case 1:
                        doubSound[i] = sound.Val1; break;
                    case 2:
                        doubSound[i] = sound.Val2; break;
                    case 3:
                        doubSound[i] = sound.Val3; break;
                    case 4:
                        doubSound[i] = sound.Val4; break;
                    case 5:
                        doubSound[i] = sound.Val5; break;
                    case 6:
                        doubSound[i] = sound.Val6; break;
                    case 7:
                        doubSound[i] = sound.Val7; break;
                    default:
                        break;
                }
            }

            return doubSound;
        }

        /// <summary>
        /// Convert an international decimal separator to the number format of culture
        /// This function should only be used on output, not on input
        /// </summary>
        /// <param name="strToOutput">String to convert</param>
        /// <returns>Internationalized string</returns>
        public static string FormatToInternationalNumber(string strToOutput)
        {
            // Get the culture property of the calling thread.
            CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
            // Get the NumberFormatInfo associated with the culture
            string decimalSeparator = currentCulture.NumberFormat.NumberDecimalSeparator;

            // Change all decimals to international decimal
            return strToOutput.Replace(".", decimalSeparator);
        }

        /// <summary>
        /// Convert an internationalized decimal in a string to the standard "."
        /// </summary>
        /// <param name="strBuf">String to convert</param>
        /// <returns>Converted string to internal use</returns>
        public static string FormatToInternalNumber(string strBuf)
        {
            // Every comma becomes a dot, so "1,25" gives "1.25" but a grouped "1,234.5" gives
            // "1.234.5". Null input throws.
            strBuf = strBuf.Replace(",", ".");
            return strBuf;
        }

        /// <summary>
        /// Gets the XML enum attribute value from an enum
        /// </summary>
        /// <typeparam name="TEnum"></typeparam>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string GetXmlEnumAttributeValueFromEnum<TEnum>(this TEnum value) where TEnum : struct, IConvertible
        {
            // Returns null instead of throwing in three cases: a non-enum type, a value with no
            // named member, or a member without XmlEnumAttribute. GetXmlAttrNameFromEnumValue
            // throws in those cases.
            Type type = typeof(TEnum);
            if (!type.IsEnum) return null;

            // An undefined value such as (eYES_NO)5 turns into the text "5", which names no
            // member, so memInfo is null.
            var memInfo = type.GetMember(value.ToString()).FirstOrDefault();
            if (memInfo == null) return null;

            var attr = memInfo.GetCustomAttributes(false).OfType<XmlEnumAttribute>().FirstOrDefault();
            return attr == null ? null : attr.Name;
        }

        /// <summary>
        /// Gets the values from T
        /// </summary>
        /// <typeparam name="T">The type of T</typeparam>
        /// <returns></returns>
        public static IEnumerable<T> GetValues<T>()
        {
            // The order follows Enum.GetValues, which sorts by unsigned value, so negative members
            // such as -1 come last.
            return Enum.GetValues(typeof(T)).Cast<T>();
        }

        /// <summary>
        /// Gets the XML values for the enum given
        /// </summary>
        /// <typeparam name="TEnum">The type of TEnum</typeparam>
        /// <param name="ignoreItems">List of items to ignore</param>
        /// <returns></returns>
        public static List<string> GetXMLValuesForEnum<TEnum>(List<string> ignoreItems)
        {
            List<string> items = new List<string>();

            // Members without XmlEnumAttribute are skipped, and an exception for one member is
            // swallowed so the rest are still listed. Duplicate codes are not merged.
            foreach (var value in GetValues<TEnum>())
            {
                try
                {
                    object[] attributes = typeof(TEnum)?.GetMember(value.ToString())[0]?.GetCustomAttributes(typeof(XmlEnumAttribute), false);

                    if (attributes.Count() > 0)
                    {
                        var attr = ((XmlEnumAttribute)attributes[0]).Name;
                        // The match against ignoreItems is exact and case-sensitive.
                        if (!ignoreItems.Contains(attr))
                        {
                            items.Add(attr);
                        }
                    }
                }
                catch
                {
                }
            }

            return items;
        }

        /// <summary>
        /// Gets the code.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentException"></exception>
        public static T GetCode<T>(string value)
        {
            // Every member of T must carry XmlEnumAttribute. The first member without one makes
            // GetXmlAttrNameFromEnumValue throw before later members are tried.
            foreach (var field in Enum.GetValues(typeof(T)))
            {
                // Matches the XML code, not the member name, using a case-insensitive ordinal
                // comparison. A null value never matches and ends in the ArgumentException below.
                if (GetXmlAttrNameFromEnumValue((T)field).Equals(value, StringComparison.OrdinalIgnoreCase))
                {
                    return (T)field;
                }
            }
            throw new ArgumentException("No XmlEnumAttribute code exists for type " + typeof(T).ToString() + " corresponding to value of " + value);
        }

        /// <summary>
        /// Gets the XML attribute name from enum value.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="pEnumVal">The p enum value.</param>
        /// <returns></returns>
        public static string GetXmlAttrNameFromEnumValue<T>(T pEnumVal)
        {
            // Throws IndexOutOfRangeException when the member has no XmlEnumAttribute. Throws
            // ArgumentNullException when the value has no named member, because Enum.GetName then
            // returns null.
            return ((XmlEnumAttribute)pEnumVal.GetType().GetField(Enum.GetName(typeof(T), pEnumVal)).GetCustomAttributes(typeof(XmlEnumAttribute), false)[0]).Name;
        }

        /// <summary>
        /// Gets the system default browser
        /// </summary>
        /// <returns></returns>
        public static string GetSystemDefaultBrowser()
        {
            string appPath = string.Empty;
            RegistryKey key = null;

            try
            {
                // This is the per-user choice for .htm files, opened read-only.
                key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\.htm\UserChoice", false);
                if (key != null)
                {
                    var ProgId = key.GetValue("ProgId");
                    key.Close();
                    // The ProgId read there names the HKEY_CLASSES_ROOT entry whose
                    // shell\open\command default value holds the launch command.
                    key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(ProgId + @"\shell\open\command", false);
                    // Lower-cased with quotes removed, so a command like "C:\App\app.exe" -- "%1"
                    // becomes c:\app\app.exe -- %1.
                    appPath = key.GetValue(null).ToString().ToLower().Replace("\"", "");
                }

                // Cuts everything after the last ".exe", which drops the arguments: c:\app\app.exe
                // -- %1 becomes c:\app\app.exe.
                if (!appPath.EndsWith("exe"))
                    appPath = appPath.Substring(0, appPath.LastIndexOf(".exe") + 4);

            }
            catch (Exception ex)
            {
                // Exceptions come back as text starting with "ERROR:" rather than being thrown.
                // Callers must test for that prefix before using the result as a path.
                appPath = string.Format("ERROR: An exception of type: {0} occurred in method: {1} in GetSystemDefaultBrowser", ex.GetType(), ex.TargetSite);
            }
            finally
            {

                if (key != null)
                {
                    key.Close();
                }
            }

            return appPath;
        }
    }
}
