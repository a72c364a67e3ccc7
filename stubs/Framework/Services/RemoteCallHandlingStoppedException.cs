// Stand-in for the maker's framework library: what the watchdog throws once it stops handling calls.
using System;

namespace Enterprise.Common.Remoting
{
    public class RemoteCallHandlingStoppedException : Exception
    {
        public RemoteCallHandlingStoppedException()
            : base("The remote side has stopped handling calls.")
        {
        }
    }
}
