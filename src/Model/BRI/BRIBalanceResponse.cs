/*
 * Balance reply holder: a status flag, response code and description, plus a nested Data object
 * whose account fields are all kept as strings.
 */
namespace Talberex.Int.Dashboard.Model.BRI
{
    public class BRIBalanceResponse
    {
        public bool status { get; set; }
        public string responseDescription { get; set; }
        public string responseCode { get; set; }
        /// <summary>
        /// A public field rather than a property, set to an empty Data so it is non-null until
        /// something assigns over it.
        /// </summary>
        public Data data = new Data();

        public class Data
        {
            public string sourceAccount { set; get; }
            public string sourceAccountName { set; get; }
            public string sourceAccountStatus { set; get; }
            /// <summary>
            /// The balance arrives as text, so arithmetic needs a parse first.
            /// </summary>
            public string sourceAccountBalace { set; get; }
            public string registrationStatus { set; get; }
        }
    }
}
