// Stand-in for the time-tracking host that loads this plug-in, which can't be had here: the
// plug-in types that it uses, and a Main that loads plug-ins and asks them for documents.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Finkit.ManicTime.Plugins.Documents;
using Finkit.ManicTime.Shared;

namespace Finkit.ManicTime.Plugins
{
	public class PluginAttribute : Attribute
	{
	}

	public interface IServiceRegistry
	{
		void RegisterInstance<T>(T instance);
	}

	public class ServiceRegistry : IServiceRegistry
	{
		public List<object> Instances = new List<object>();

		public void RegisterInstance<T>(T instance)
		{
			Instances.Add(instance);
		}
	}

	public class Program
	{
		public static void Main(string[] args)
		{
			ServiceRegistry registry = new ServiceRegistry();
			foreach (string file in Directory.GetFiles(args[0], "*.dll"))
				foreach (Type type in Assembly.LoadFrom(file).GetTypes())
					if (type.IsDefined(typeof(PluginAttribute), false))
						Activator.CreateInstance(type, registry);
			for (int i = 1; i + 1 < args.Length; i += 2)
			{
				ApplicationInfo application = new ApplicationInfo { ProcessName = args[i], WindowTitle = args[i + 1] };
				DocumentInfo document = null;
				foreach (IDocumentRetreiver retreiver in registry.Instances.OfType<IDocumentRetreiver>())
					document = document ?? retreiver.GetDocument(application);
				Console.WriteLine(args[i] + " \"" + args[i + 1] + "\": " + (document == null ? "no document" : document.DocumentName));
			}
		}
	}
}

namespace Finkit.ManicTime.Plugins.Documents
{
	public interface IDocumentRetreiver
	{
		DocumentInfo GetDocument(ApplicationInfo application);
	}

	public class DocumentRetreiverAttribute : Attribute
	{
		public DocumentCacheOption DocumentCacheOption { get; set; }
	}

	public enum DocumentCacheOption
	{
		CacheByProgramAndWindowTitle
	}

	public enum DocumentType
	{
	}

	public class DocumentInfo
	{
		public string DocumentDisplayName { get; set; }
		public string DocumentGroupName { get; set; }
		public string DocumentName { get; set; }
		public DocumentType DocumentType { get; set; }
	}
}

namespace Finkit.ManicTime.Shared
{
	public class ApplicationInfo
	{
		public string ProcessName { get; set; }
		public string WindowTitle { get; set; }
	}
}

namespace Finkit.ManicTime.Shared.Logging
{
	public class ApplicationLog
	{
		public static void WriteError(object error)
		{
			Console.Error.WriteLine(error);
		}
	}
}
