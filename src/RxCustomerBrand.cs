using System;
using System.Collections;
using System.IO;
using System.Resources;

namespace LoadBankUI
{
    /// <summary>
    /// Customer branding read from a .resources file of the given name beside the program
    /// (strings "TitleText" and "AlternateSerialNumberText"). Without that file isValid is false
    /// and the program uses its own texts.
    /// </summary>
    public class RxCustomerBrand
    {
        public bool isValid = false;
        public string TitleText = "";
        public string AlternateSerialNumberText = "";

        public RxCustomerBrand(string resourceName)
        {
            try
            {
                string strFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, resourceName ?? "");
                if (!File.Exists(strFile)) { return; }
                using (ResourceReader rr = new ResourceReader(strFile))
                {
                    foreach (DictionaryEntry de in rr)
                    {
                        if ("TitleText".Equals(de.Key)) { TitleText = de.Value as string ?? ""; }
                        if ("AlternateSerialNumberText".Equals(de.Key)) { AlternateSerialNumberText = de.Value as string ?? ""; }
                    }
                }
                isValid = !string.IsNullOrEmpty(TitleText);
            }
            catch (Exception ex)
            {
                isValid = false;
                Console.WriteLine(DateTime.Now.ToString() + " ::: RxCustomerBrand(" + resourceName + ") => " + ex.Message);
            }
        }
    }
}
