// Post-compile step, no part of the game: gives a built assembly the host runtime's string hash. Each
// `callvirt System.Object::GetHashCode()` (the compiler's form of `text.GetHashCode()`) that no `constrained.`
// prefix precedes becomes `call UnityEngine.StandIn.Hash::Of(object)`, which hashes a string by its chars and
// anything else as before. Usage: HashRewriter <assembly.dll> <reference folder>...; the file and its .pdb are
// rewritten in place (the reference folders resolve the types that writing looks up), and a second run finds
// nothing left. Directory.Build.targets runs it after each compile of this repo.
using System;
using System.IO;
using System.Linq;
using Mono.Cecil;
using Mono.Cecil.Cil;

static class Program
{
	const string HashNamespace = "UnityEngine.StandIn";
	const string HashName = "Hash";

	static int Main(string[] args)
	{
		string path = args[0];
		string pdb = Path.ChangeExtension(path, ".pdb");
		bool symbols = File.Exists(pdb);
		DefaultAssemblyResolver resolver = new DefaultAssemblyResolver();
		foreach (string folder in args.Skip(1))
		{
			resolver.AddSearchDirectory(folder);
		}
		ReaderParameters reading = new ReaderParameters { ReadSymbols = symbols, AssemblyResolver = resolver };
		if (symbols)
		{
			reading.SymbolStream = new MemoryStream(File.ReadAllBytes(pdb));
			reading.SymbolReaderProvider = new PortablePdbReaderProvider();
		}
		using (ModuleDefinition module = ModuleDefinition.ReadModule(new MemoryStream(File.ReadAllBytes(path)), reading))
		{
			MethodReference hashOf = null;
			int count = 0;
			// The helper itself hashes anything but a string by the object's own GetHashCode: it stays as it is.
			foreach (TypeDefinition type in module.GetTypes().Where(t => t.Namespace != HashNamespace || t.Name != HashName))
			{
				foreach (MethodDefinition method in type.Methods.Where(m => m.HasBody))
				{
					Instruction previous = null;
					foreach (Instruction instruction in method.Body.Instructions)
					{
						if (IsObjectHash(instruction) && (previous == null || previous.OpCode.Code != Code.Constrained))
						{
							hashOf = hashOf ?? HashOf(module);
							instruction.OpCode = OpCodes.Call;
							instruction.Operand = hashOf;
							count++;
						}
						previous = instruction;
					}
				}
			}
			if (count > 0)
			{
				// Written whole in memory first, so a failure leaves the files as they were.
				MemoryStream assembly = new MemoryStream();
				MemoryStream symbolData = new MemoryStream();
				module.Write(assembly, new WriterParameters { WriteSymbols = symbols, SymbolStream = symbols ? symbolData : null,
					SymbolWriterProvider = new PortablePdbWriterProvider() });
				File.WriteAllBytes(path, assembly.ToArray());
				if (symbols)
				{
					File.WriteAllBytes(pdb, symbolData.ToArray());
				}
			}
			Console.WriteLine("HashRewriter: " + count + " GetHashCode calls of " + Path.GetFileName(path) + " go to " + HashNamespace + "." + HashName + ".Of");
		}
		return 0;
	}

	static bool IsObjectHash(Instruction instruction)
	{
		MethodReference method = instruction.Operand as MethodReference;
		return instruction.OpCode.Code == Code.Callvirt && method != null && method.Name == "GetHashCode" && !method.HasParameters
			&& method.DeclaringType.FullName == "System.Object";
	}

	// Hash.Of in the Unity stand-in: its own definition there, else a reference to it through the UnityEngine reference.
	static MethodReference HashOf(ModuleDefinition module)
	{
		TypeDefinition own = module.GetType(HashNamespace, HashName);
		if (own != null)
		{
			return own.Methods.Single(m => m.Name == "Of");
		}
		AssemblyNameReference engine = module.AssemblyReferences.FirstOrDefault(r => r.Name == "UnityEngine");
		if (engine == null)
		{
			throw new InvalidOperationException(module.Name + " hashes by GetHashCode() but does not reference UnityEngine");
		}
		MethodReference of = new MethodReference("Of", module.TypeSystem.Int32, new TypeReference(HashNamespace, HashName, module, engine));
		of.Parameters.Add(new ParameterDefinition(module.TypeSystem.Object));
		return of;
	}
}
