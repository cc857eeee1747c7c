/*
 * Lists what a .NET assembly depends on, read through Mono.Cecil: each referenced assembly name
 * plus, prefixed with "EP:", the name of each method that carries P/Invoke information. A
 * candidate is kept only if Utilities.IsLikelyHumanReadable accepts it, and the HashSet drops
 * duplicates. Any failure to read the file prints a message and returns an empty set, so callers
 * cannot tell a failure from an assembly with no such entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Mono.Cecil;

namespace CyberLock
{
    internal static class GetDotNetImports
    {
        internal static HashSet<string> GetImports(string assemblyPath)
        {
            var imports_list = new HashSet<string>();

            try
            {
                var resolver = new DefaultAssemblyResolver();
                // Lets Cecil resolve referenced assemblies that sit in the same folder as the
                // inspected file.
                resolver.AddSearchDirectory(Path.GetDirectoryName(assemblyPath));

                var parameters = new ReaderParameters
                {
                    AssemblyResolver = resolver
                };

                // Disposing the definition releases the file once reading is done.
                using (var assembly = AssemblyDefinition.ReadAssembly(assemblyPath, parameters))
                {
                    var mainModule = assembly.MainModule;

                    foreach (var reference in mainModule.AssemblyReferences)
                    {
                        string importName = reference.Name;
                        if (Utilities.IsLikelyHumanReadable(importName))
                        {
                            imports_list.Add(importName);
                        }
                    }

                    foreach (var type in mainModule.GetTypes())
                    {
                        foreach (var method in type.Methods.Where(m => m.HasPInvokeInfo))
                        {
                            // The prefix is part of the string being checked, and a method name
                            // declared in several types is stored only once.
                            string ep = "EP:" + method.Name;
                            if (Utilities.IsLikelyHumanReadable(ep))
                            {
                                imports_list.Add(ep);
                            }
                        }
                    }
                }
            }
            catch (BadImageFormatException)
            {
                // Cecil raises this when the file is not a readable .NET assembly, including
                // non-PE files.
                Console.WriteLine("PE File: Is not a .NET file");
                return new HashSet<string>();
            }
            catch (FileNotFoundException ex)
            {
                Console.WriteLine("File not found: " + ex.Message);
                return new HashSet<string>();
            }
            catch (Exception ex)
            {
                Console.WriteLine("An unexpected error occurred: " + ex.Message);
                return new HashSet<string>();
            }

            return imports_list;
        }
    }
}
