/*
 * Loads an assembly from a file's bytes and calls the static Attach method of its
 * Costura.AssemblyLoader type; deriving from MarshalByRefObject lets another application domain
 * host the instance and run the call there.
 */
using System;
using System.IO;
using System.Reflection;

namespace SiCommonPortalController
{
	class CosturaLoaderProxy : MarshalByRefObject
	{
		internal void ExecuteCosturaLoader(String fileName)
		{
            byte[] assemblyBytes = File.ReadAllBytes(fileName);

            Assembly assembly = Assembly.Load(assemblyBytes);

            Type type = assembly.GetType("Costura.AssemblyLoader");
            MethodInfo initMethod = type.GetMethod("Attach");
            initMethod.Invoke(null, new object[] { });
        }
    }
}
