/*
 * Turns a UInt32 of SwitchResultFlags bits into readable status text. It also keeps one static
 * flag word, which ClearFlags resets, SetFlagState changes one flag at a time, and FlagToString
 * renders. The IsSet and SetBitState extension methods do the bit work for both that word and any
 * value passed to swFlagsToString. Because Flags_SwitchResult is static, all callers act on the
 * same word.
 */
using System;


namespace LoadBankUI.SubForms
{
    /// <summary>
    /// https://www.rosettacode.org/wiki/Bitwise_operations#C.23
    /// </summary>
    public static class SwitchResultFlagText
    {

        private static UInt32 Flags_SwitchResult;

        /********************************************************************************/
        public static bool IsSet(this UInt32 val, SwitchResultFlags bm)
        {
             // True when any bit of bm is set in val, so a multi-bit flag counts as set if only
             // one of its bits is.
             return (val & (UInt32)bm) != 0;
        }//end of method
        /********************************************************************************/
        public static UInt32 SetBitState(this UInt32 val, SwitchResultFlags bm, bool BitIsAOne)
        {
            UInt32 uD = (UInt32)bm;
            // ORing first and then XORing clears the bit when it is not wanted: val 0x6 with bm
            // 0x2 gives 0x6 | 0x2 = 0x6, then 0x6 ^ 0x2 = 0x4 for false, and stays 0x6 for true.
            var c2 = val | uD; // set given bit

            if (!BitIsAOne)
            {
                c2 ^= uD;     // toggle given bit, only if this flag is not wanted/required 
            }

            return c2;
        }//end of method
        /********************************************************************************/
        public static void ClearFlags()
        {
            Flags_SwitchResult = 0;
        }//end of method
        /********************************************************************************/
        public static void SetFlagState(SwitchResultFlags srf, bool FlagState)
        {
            Flags_SwitchResult = SetBitState(Flags_SwitchResult, srf, FlagState);
        }//end of method
        /********************************************************************************/
        public static string FlagToString()
        {
            return swFlagsToString(Flags_SwitchResult);
        }//end of method
        /********************************************************************************/

        public static string swFlagsToString(UInt32 swFlags)
        {
            //build and return friendly string for user.

            string OutPut = "";

            // Disconnected overrides everything, so the text is just this phrase.
            if (swFlags.IsSet(SwitchResultFlags.Disconnected))
            {
                OutPut += "Unit is Disconnected";
            }
            else
            {

                // Local mode hides the NeedBlowers text, even when that bit is set.
                if (swFlags.IsSet(SwitchResultFlags.NeedRemoteMode))
                {
                    OutPut += "[In Local Mode] ";
                }
                else
                {
                    if (swFlags.IsSet(SwitchResultFlags.NeedBlowers))
                    {
                        OutPut += "[Need Blowers] ";
                    }


                }

                // The remaining checks are independent, each appending a bracketed phrase with a
                // trailing space, in this fixed order.
                if (swFlags.IsSet(SwitchResultFlags.GroupMaxViolation))
                {
                    OutPut += "[Group Max Violation] ";
                }

                if (swFlags.IsSet(SwitchResultFlags.NoTapSetting))
                {
                    OutPut += "[No Tap Selected] ";
                }

                if (swFlags.IsSet(SwitchResultFlags.TapOverVoltageDetected))
                {
                    OutPut += "[Over Voltage] ";
                }
                
                if (swFlags.IsSet(SwitchResultFlags.GroupTapMismatch))
                {
                    OutPut += "[Group Tap Mismatch] ";
                }



            }//for connected




            // Returns an empty string when none of the tested flags are set.
            return OutPut;
        }//end of method
        /********************************************************************************/



    }//end of class
}//end of namespace
