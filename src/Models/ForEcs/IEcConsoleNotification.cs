/*
 * Callback contract the EC console service can invoke on a connected client.
 */
using System.ServiceModel;

namespace CYTENIA.Advance.TDP.DT.Models.ForEcs
{
    public interface IEcConsoleNotification
    {
        [OperationContract]
        void DoCallBack();
    }
}
