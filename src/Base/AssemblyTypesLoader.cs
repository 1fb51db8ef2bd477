/*
 * Discovers plugin types by loading each DLL that matches a file pattern from a directory. For
 * each requested interface, it records the assignable types in a static registry shared by all
 * loader instances. LoadPluginTypes fills that registry, and GetInstances, GetAllInstances and
 * GetTypes only read it, so they return empty results until a load has run. Subclasses can change
 * where assemblies come from by overriding the directory lookup or the assembly enumeration.
 * Repeated loads append to existing lists rather than replacing them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace GalviDex.Base
{
    public class AssemblyTypesLoader
    {
        protected readonly string DllFilenamePattern;
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Keyed by requested interface type. Because it is static, results from every loader and
        /// every call accumulate, and scanning the same directory twice lists each type twice.
        /// </summary>
        private static readonly Dictionary<Type, List<Type>> ImplementingTypesDict = new Dictionary<Type, List<Type>>();

        public AssemblyTypesLoader(string dllFileNamePattern = "*.dll")
        {
            this.DllFilenamePattern = dllFileNamePattern;
        }

        /// <summary>
        /// By default this is the folder of the assembly containing this class, which need not be
        /// the entry assembly's folder.
        /// </summary>
        protected virtual bool TryGetActualDir(out DirectoryInfo actualDirInfo)
        {
            actualDirInfo = new DirectoryInfo(Path.GetDirectoryName(
              Assembly.GetExecutingAssembly().Location));
            return actualDirInfo.Exists;
        }

        protected virtual IEnumerable<Assembly> GetAssemblies()
        {
            DirectoryInfo dirInfo;
            if (this.TryGetActualDir(out dirInfo))
            {
                log.Info($"Found {dirInfo.FullName}, checking dll for matching types");
                // Only the top level of the folder is searched, and the default pattern is
                // "*.dll".
                foreach (var fileInfo in dirInfo.EnumerateFiles(DllFilenamePattern, SearchOption.TopDirectoryOnly))
                {
                    log.Info($"Loading {fileInfo.FullName}");
                    // A load failure is logged and only this file is skipped.
                    Assembly loadedAsm;
                    try
                    {
                        loadedAsm = Assembly.LoadFile(fileInfo.FullName);
                    }
                    catch (Exception ex)
                    {
                        log.Error($"Unable to load {fileInfo.FullName}", ex);
                        continue;
                    }
                    yield return loadedAsm;
                }

                // Ends enumeration so the "no directory" message below is logged only when the
                // directory is missing.
                yield break;
            }

            log.Info($"No {dirInfo.FullName} directory exists, skipping loading plugins types");
        }

        public void LoadPluginTypes(params Type[] supportedInterfaces)
        {
            void HandleRetrievedTypes(string assemblyInfo, Type[] types)
            {
                log.Info($"    ...{assemblyInfo}: {types.Length} type(s) loaded");

                foreach (var iface in supportedInterfaces)
                {
                    // IsAssignableFrom also matches the interface itself and abstract
                    // implementations; the instance getters filter these later. For example, with
                    // IFoo and the types [IFoo, FooImpl, Bar], this keeps [IFoo, FooImpl].
                    var typesList = types.Where(t => iface.IsAssignableFrom(t)).ToList();
                    log.Info($"    ...{assemblyInfo}: found {typesList.Count} matching type(s){(typesList.Any() ? ", adding to the list" : "")}");

                    // The first assembly creates the list for an interface, and later assemblies
                    // append to it.
                    if (ImplementingTypesDict.ContainsKey(iface))
                    {
                        ImplementingTypesDict[iface].AddRange(typesList);
                    }
                    else
                    {
                        ImplementingTypesDict[iface] = typesList;
                    }
                }

            }

            string typeAsStr(Type t) =>
              $"{t?.Name}({t?.GUID})";

            log.Info($"Requested to load following types: " +
              $"{String.Join(", ", supportedInterfaces.Select(typeAsStr))}");

            foreach (var asm in GetAssemblies())
            {
                try
                {
                    var typesInAsm = asm.GetTypes();
                    HandleRetrievedTypes(asm.Location, typesInAsm);
                }
                catch (ReflectionTypeLoadException ex)
                {
                    log.Error("An error has occured when retrieving matching types:", ex);
                    foreach (var ex2 in ex.LoaderExceptions)
                    {
                        log.Error($"    {ex2.Message}");
                    }
                    log.Info($"Trying a fallback retrieval");
                    HandleRetrievedTypes(asm.Location, ex.Types.Where(t => t != null).ToArray());
                }
                catch (Exception ex)
                {
                    log.Error("An error has occured when retrieving matching types", ex);
                }
            }
        }

        public static List<T> GetInstances<T>()
        {
            if (!ImplementingTypesDict.ContainsKey(typeof(T)))
            {
                return new List<T>();
            }
            // Skips open generics, interfaces and abstract types. Activator.CreateInstance needs a
            // public parameterless constructor, and any failure here propagates to the caller.
            return ImplementingTypesDict[typeof(T)]
            .Where(t => !t.ContainsGenericParameters && !t.IsInterface && !t.IsAbstract)
            .Select(t => (T)Activator.CreateInstance(t)).ToList();
        }

        public static List<object> GetAllInstances()
        {
            var list = new List<object>();
            // Abstract types are not filtered out here; any type that fails to instantiate is
            // logged at debug level and skipped. A type registered under two interfaces yields two
            // separate instances.
            var allTypes = ImplementingTypesDict.Values.SelectMany(typesList => typesList.ToList())
              .Where(t => !t.ContainsGenericParameters && !t.IsInterface);
            foreach (var t in allTypes)
            {
                try
                {
                    list.Add(Activator.CreateInstance(t));
                }
                catch (Exception e)
                {
                    log.Debug($"Unable to create instance of {t.Name}: {e.Message}");
                }
            }

            return list;
        }

        public static List<Type> GetTypes<T>()
        {
            // Returns the registry's own list rather than a copy, so changes made by the caller
            // alter later lookups.
            return ImplementingTypesDict.ContainsKey(typeof(T))
              ? ImplementingTypesDict[typeof(T)]
              : new List<Type>();
        }
    }
}
