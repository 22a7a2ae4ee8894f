using System;
using System.Collections.Generic;
using System.Linq;
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Jobs.AppAware
{
    /// <summary>
    /// Application-aware backup settings of a vSphere job: the sync option, the guest login used
    /// for every machine, and the machines with their own login.
    /// </summary>
    [Serializable]
    public class VmAppAwareSettings : BusinessObject
    {
        public VmAppAwareSettings()
        {
            IndividualVMsAppAwareSettings = new List<IndividualVmAppAwareSettings>();
        }

        public VssSyncOption VssSyncOption { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public List<IndividualVmAppAwareSettings> IndividualVMsAppAwareSettings { get; private set; }

        internal vCenterVMsAppAwareSettings ToSoapVCenterObject()
        {
            return new vCenterVMsAppAwareSettings
            {
                vsssyncoption = VssSyncOption.ToVSphereString(),
                genericusername = UserName,
                genericpassword = Password,
                vmsettings = IndividualVMsAppAwareSettings.Select(s => new vCenterVMAppAwareSetting
                {
                    id = s.Id,
                    username = s.UserName,
                    password = s.Password,
                }).ToArray()
            };
        }
    }

    /// <summary>
    /// The guest login of one virtual machine.
    /// </summary>
    [Serializable]
    public class IndividualVmAppAwareSettings : BusinessObject
    {
        public string Id { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }
    }
}
