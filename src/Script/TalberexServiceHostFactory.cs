using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;

namespace Talberex.Int.Dashboard.Script
{
    /// <summary>
    /// Named in the Factory attribute of every .svc file. Its host cures two defects of Mono's
    /// WCF: ServiceHost.Open leaves an undisposed TransactionScope as Transaction.Current on the
    /// opening thread (requests later served there never commit), and by default one service
    /// object, with one DbContext, is shared by every call.
    /// </summary>
    public class TalberexServiceHostFactory : ServiceHostFactory
    {
        /// <summary>
        /// Mono's base implementation throws NotImplementedException, so the service type is found
        /// by name in the loaded assemblies.
        /// </summary>
        public override ServiceHostBase CreateServiceHost(string constructorString, Uri[] baseAddresses)
        {
            Type serviceType = AppDomain.CurrentDomain.GetAssemblies()
                .Select(a => a.GetType(constructorString)).FirstOrDefault(t => t != null);
            return CreateServiceHost(serviceType, baseAddresses);
        }

        protected override ServiceHost CreateServiceHost(Type serviceType, Uri[] baseAddresses)
        {
            return new TalberexServiceHost(serviceType, baseAddresses);
        }

        private class TalberexServiceHost : ServiceHost
        {
            public TalberexServiceHost(Type serviceType, Uri[] baseAddresses) : base(serviceType, baseAddresses)
            {
                // A new service object, and so a new DbContext, for every call.
                Description.Behaviors.Find<ServiceBehaviorAttribute>().InstanceContextMode = InstanceContextMode.PerCall;
            }

            protected override void OnOpen(TimeSpan timeout)
            {
                System.Transactions.Transaction before = System.Transactions.Transaction.Current;
                base.OnOpen(timeout);
                System.Transactions.Transaction.Current = before;
            }
        }
    }
}
