/*
 * Instantiates, through its parameterless constructor, the type named by app setting serviceName;
 * an unresolvable type name throws.
 */
using System;
using System.Configuration;

namespace Common
{
    public static class ChannelFactory
    {
        public static object CreateServiceInstance(string serviceName)
        {
            return Activator.CreateInstance(Type.GetType(ConfigurationManager.AppSettings[serviceName], true));
        }
    }
}
