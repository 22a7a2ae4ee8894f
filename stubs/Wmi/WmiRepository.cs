// Stand-in for the WMI repository of Windows (root\cimv2) that System.Management queries:
// an in-memory store of class instances and their associations, filled by the caller.
using System.Collections.Generic;

namespace System.Management
{
    /// <summary>
    /// Holds the WMI class instances that searchers and GetRelated answer from, and which
    /// instance is associated with which.
    /// </summary>
    public static class WmiRepository
    {
        private static readonly List<ManagementObject> instances = new List<ManagementObject>();

        /// <summary>Adds an instance of a WMI class with the given property values.</summary>
        public static ManagementObject Add(string className, IDictionary<string, object> properties)
        {
            var instance = new ManagementObject(className, properties);
            lock (instances)
            {
                instances.Add(instance);
            }

            return instance;
        }

        /// <summary>Associates two instances with each other, as a WMI association class does.</summary>
        public static void Relate(ManagementObject first, ManagementObject second)
        {
            first.Related.Add(second);
            second.Related.Add(first);
        }

        /// <summary>Removes every instance.</summary>
        public static void Clear()
        {
            lock (instances)
            {
                instances.Clear();
            }
        }

        internal static List<ManagementObject> InstancesOf(string className)
        {
            lock (instances)
            {
                return instances.FindAll(i => i.IsOfClass(className));
            }
        }
    }
}
