/*
 * Sessionful contract for the EC console service; pinging returns client settings, and callbacks
 * reach the client through IEcConsoleNotification.
 */
using System.ServiceModel;
using CYTENIA.Advance.TDP.DT.Models.Shared;

namespace CYTENIA.Advance.TDP.DT.Models.ForEcs
{
    [ServiceContract(SessionMode = SessionMode.Required, Namespace = "http://assessment.example/EcConsoleServiceTest/2012/07", CallbackContract = typeof(IEcConsoleNotification))]
    public interface IEcConsoleServiceTest
    {
        [OperationContract]
        ClientSettings PingConsole();

        [OperationContract]
        string GetVersion();
    }
}
