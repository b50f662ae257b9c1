/*
 * Fills a ResourceDictionary's MergedDictionaries with every dictionary that assemblies announce
 * through SiCAutoLoadResourceDictionaryAttribute. The manager registers itself in the target
 * dictionary under its own type as key. It scans all assemblies already in the AppDomain together
 * with the assemblies they reference, then handles newly loaded ones through the AssemblyLoad
 * event, and its list of handled assemblies ensures that each is scanned once.
 * SiCAutoLoadResourceDictionary owns a manager for itself, and Dispose detaches from the event and
 * removes the registration.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;

namespace FenraNo.Markup
{
    /// <summary>
    /// Ein <see cref="ResourceDictionary"/>, welches Sich automatisch mit allen Dictionaries aus allen Assemblies in der App-Domain befüllt, welche das <see cref="SiCAutoLoadResourceDictionaryAttribute"/> besitzen.
    /// </summary>
    public class SiCAutoLoadResourceDictionary : ResourceDictionary, IDisposable
    {
        private SiCAutoLoadResourceDictionaryManager man;

        /// <summary>
        /// Konstruktor von <see cref="SiCAutoLoadResourceDictionary"/>.
        /// </summary>
        public SiCAutoLoadResourceDictionary()
        {
            this.man = new SiCAutoLoadResourceDictionaryManager(this);
        }

        /// <inheritdoc/>
        public void Dispose()
        {
            // Disposing twice is harmless because the field is cleared after the first call.
            if (man != null) { man.Dispose(); man = null; }
        }
    }
    /// <summary>
    /// Der Manager der Dictionaries mit <see cref="SiCAutoLoadResourceDictionaryAttribute"/>.
    /// </summary>
    public class SiCAutoLoadResourceDictionaryManager : IDisposable
    {
        private ResourceDictionary dictionary;
        private List<Assembly> handeldAssemblies = new List<Assembly>();

        /// <summary>
        /// Konstruktor von <see cref="SiCAutoLoadResourceDictionaryManager"/>.
        /// </summary>
        /// <param name="dictionary">Das zu überwachende Dictionary.</param>
        public SiCAutoLoadResourceDictionaryManager(ResourceDictionary dictionary)
        {
            if (dictionary == null)
                throw new ArgumentNullException("dictionary");
            // The type key marks a dictionary as managed, so a second manager for the same
            // dictionary throws instead of merging everything twice.
            var existingMan = dictionary[typeof(SiCAutoLoadResourceDictionaryManager)] as SiCAutoLoadResourceDictionaryManager;
            if (existingMan != null)
                throw new ArgumentException("This ResourceDictionary allways has any SiCAutoLoadResourceDictionaryManager");
            this.dictionary = dictionary;
            dictionary.Add(typeof(SiCAutoLoadResourceDictionaryManager), this);
            // The lock is shared with the AssemblyLoad handler. Because the subscription happens
            // inside it, an assembly loaded on another thread during the scan waits, and the list
            // later skips it if the scan already took it.
            lock (handeldAssemblies)
            {
                AppDomain.CurrentDomain.AssemblyLoad += this.CurrentDomain_AssemblyLoad;
                try
                {
                    foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                    {
                        AddAssemblyRecursive(assembly);
                    }
                }
                catch
                {
                    Dispose();
                    throw;
                }
            }
        }
        void AddAssemblyRecursive(Assembly assembly)
        {
            // This check stops the recursion on cyclic or repeated references, since AddAssembly
            // records the assembly before its references are visited.
            if (handeldAssemblies.Contains(assembly)) return;
            AddAssembly(assembly);
            foreach (var refAssBase in assembly.GetReferencedAssemblies())
            {
                // Assembly.Load can raise AssemblyLoad on this thread while the lock is held;
                // Monitor locks are reentrant, so the handler runs and the handled list
                // deduplicates.
                AddAssemblyRecursive(Assembly.Load(refAssBase));
            }
        }
        private void AddAssembly(Assembly assembly)
        {
            // After Dispose the dictionary field is null, and any later scan throws
            // ObjectDisposedException.
            if (this.dictionary == null)
                throw new ObjectDisposedException("SiCAutoLoadResourceDictionaryManager");
            if (handeldAssemblies.Contains(assembly))
                return;
            handeldAssemblies.Add(assembly);
            var merged = dictionary.MergedDictionaries;
            foreach (SiCAutoLoadResourceDictionaryAttribute attrib in assembly.GetCustomAttributes(typeof(SiCAutoLoadResourceDictionaryAttribute), false))
            {
                var resDict = GetResourceDictionary(attrib.Source);
                // A source that yields no ResourceDictionary is ignored, and an instance already
                // merged is not added again.
                if (resDict != null && !merged.Contains(resDict))
                    merged.Add(resDict);
            }
        }

        private static ResourceDictionary GetResourceDictionary(Uri source)
        {
            return Application.LoadComponent(source) as ResourceDictionary;
        }

        private void CurrentDomain_AssemblyLoad(object sender, AssemblyLoadEventArgs args)
        {
            // The event can fire on whichever thread loads an assembly, and the lock serialises it
            // with the initial scan.
            lock (handeldAssemblies)
                AddAssembly(args.LoadedAssembly);
        }

        /// <inheritdoc/>
        public void Dispose()
        {
            if (this.dictionary != null)
            {
                // Detaching stops further merging; dictionaries merged earlier stay in
                // MergedDictionaries.
                AppDomain.CurrentDomain.AssemblyLoad -= this.CurrentDomain_AssemblyLoad;
                this.dictionary.Remove(typeof(SiCAutoLoadResourceDictionaryManager));
                this.dictionary = null;
            }
        }
    }
}
