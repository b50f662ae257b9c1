/*
 * Holds one portal client's state: its interface, its control and environment data, the current
 * order, a GUI object, an id and a type, plus a background flag that starts out true.
 */
using System;

using SiCommonPortalInterface;
using SiCommonPortalInterface.PortalOrder;

namespace SiCommonPortalController
{
    public class SiCPortalClientData
    {
		public SiIPortalInterface PortalClient{ get; set; }
		public SiCPortalControlData ControlData { get; set; }
		public SiCPortalEnvironmentData EnvironmentData { get; set; }
		public SiCPortalOrder Order { get; set; }
		public Object GuiControl { get; set; }
        public bool IsInBackground { get; set; } = true;
        public String PortalClientId { get; set; }
        public SiEPortalClientType ClientType { get; set; }
    }
}
