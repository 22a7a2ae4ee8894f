namespace TalviVel.Shared.AgentAPI.SOAP
{
    /// <summary>
    /// Application-aware (VSS) settings of a vSphere source: the generic guest login and the
    /// per-VM ones.
    /// </summary>
    public class vCenterVMsAppAwareSettings
    {
        public string vsssyncoption;
        public string genericusername;
        public string genericpassword;
        public vCenterVMAppAwareSetting[] vmsettings;
    }

    /// <summary>
    /// The guest login of one virtual machine.
    /// </summary>
    public class vCenterVMAppAwareSetting
    {
        public string id;
        public string username;
        public string password;
    }
}
