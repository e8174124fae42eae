// Stand-in for the time-tracking host that loads this plug-in: the desktop program can't be had
// here, so this holds only the plug-in types and members that the plug-in uses.
using System;
using System.Collections.Generic;

namespace Finkit.ManicTime.Plugins
{
	public class PluginAttribute : Attribute
	{
	}

	public interface IServiceRegistry
	{
		void RegisterInstance<T>(T instance);
	}

	// The host's registry, handed to each plug-in; it keeps what they register.
	public class ServiceRegistry : IServiceRegistry
	{
		public List<object> Instances = new List<object>();

		public void RegisterInstance<T>(T instance)
		{
			Instances.Add(instance);
		}
	}
}

namespace Finkit.ManicTime.Plugins.Documents
{
	public interface IDocumentRetreiver
	{
		DocumentInfo GetDocument(Finkit.ManicTime.Shared.ApplicationInfo application);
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
