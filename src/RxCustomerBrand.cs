namespace LoadBankUI
{
    /// <summary>
    /// Customer branding, named by its resource file. No branding file ships with this build, so
    /// isValid stays false and the program uses its own texts.
    /// </summary>
    public class RxCustomerBrand
    {
        public bool isValid = false;
        public string TitleText = "";
        public string AlternateSerialNumberText = "";

        public RxCustomerBrand(string resourceName) { }
    }
}
