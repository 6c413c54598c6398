/*
 * WCF contract that checks a phone and password pair and returns a plain bool.
 */
using System.ServiceModel;

namespace Talberex.Int.Dashboard.Script
{
    [ServiceContract]
    public interface ISecurity
    {
        [OperationContract]
        bool validate(string phone, string password);
    }
}
