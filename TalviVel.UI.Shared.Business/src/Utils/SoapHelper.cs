using System;
using System.Collections.Generic;
using System.Linq;
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Utils
{
    /// <summary>
    /// Reads and writes the named parameters of SOAP job objects.
    /// </summary>
    public static class SoapHelper
    {
        /// <summary>
        /// Sets the named parameter to the value, adding it when it is missing, and returns the
        /// resulting array (a new one when the parameter was added).
        /// </summary>
        public static JobParameter[] SetParameter(JobParameter[] parameters, string name, bool value)
        {
            return SetParameter(parameters, name, value.ToString());
        }

        public static JobParameter[] SetParameter(JobParameter[] parameters, string name, string value)
        {
            var list = parameters == null ? new List<JobParameter>() : parameters.ToList();
            var parameter = list.FirstOrDefault(p => p.name == name);
            if (parameter == null)
            {
                parameter = new JobParameter { name = name };
                list.Add(parameter);
            }
            parameter.value = value;
            return list.ToArray();
        }

        /// <summary>
        /// The named parameter's text; null when the parameter is missing.
        /// </summary>
        public static string GetParameter(this JobParameter[] parameters, string name)
        {
            var parameter = parameters == null ? null : parameters.FirstOrDefault(p => p.name == name);
            return parameter == null ? null : parameter.value;
        }

        /// <summary>
        /// The named parameter as a boolean; false when it is missing or not "true".
        /// </summary>
        public static bool GetBoolParameter(this JobParameter[] parameters, string name)
        {
            bool value;
            return bool.TryParse(parameters.GetParameter(name), out value) && value;
        }
    }
}
