using System;
using System.IO;
using System.Reflection;
using Finkit.ManicTime.Plugins;
using Finkit.ManicTime.Plugins.Documents;
using Finkit.ManicTime.Shared;
using Finkit.ManicTime.Shared.Logging;

namespace Plugins.Acrobat
{
	[Plugin]
	public class PluginRegistrator
	{
		public PluginRegistrator(IServiceRegistry serviceRegistry)
		{
			serviceRegistry.RegisterInstance<IDocumentRetreiver>(new AcrobatRetreiver());
		}
	}

	[DocumentRetreiver(DocumentCacheOption = DocumentCacheOption.CacheByProgramAndWindowTitle)]
	public class AcrobatRetreiver : IDocumentRetreiver
	{
		private bool _failed;
		private string _lastWindowTitle;
		private DocumentInfo _lastInfo;

		public DocumentInfo GetDocument(ApplicationInfo application)
		{
			if (!IsAcrobat(application.ProcessName))
				return null;
			// Once any lookup throws, this stays set for the life of the instance, so no later
			// call tries again.
			if (_failed)
				return null;

            ApplicationLog.WriteError("3");
			// A null result is cached too, so the same window title is not retried.
			if (_lastWindowTitle == application.WindowTitle)
				return _lastInfo;

			_lastInfo = GetDocumentHelper();
			_lastWindowTitle = application.WindowTitle;

			return _lastInfo;
		}

		private DocumentInfo GetDocumentHelper()
		{
			try
			{
                ApplicationLog.WriteError("3-1");

				// If this ProgID is not registered, the null type makes CreateInstance throw,
				// which is caught below.
				Type acrobat = Type.GetTypeFromProgID("Acroexch.App");
				object acroApp = Activator.CreateInstance(acrobat);

				object dispatch = InvokeMember(acroApp, "GetActiveDoc", BindingFlags.InvokeMethod);
				object doc = InvokeMember(dispatch, "GetAVDoc", BindingFlags.InvokeMethod);
				object parent = InvokeMember(doc, "GetFileName", BindingFlags.InvokeMethod);
				object path = InvokeMember(parent, "InitFromExistingPDDoc", BindingFlags.GetProperty);

				if (path != null)
				{
					string spath = path.ToString();
					if (spath.StartsWith(@"/"))
					{
						// Turns "/C/Docs/a.pdf" into "C:\Docs\a.pdf". A path shorter than two
						// characters throws here, and the catch below then disables the retriever.
						spath = spath.Substring(1, 1) + @":" + spath.Substring(2);
						spath = spath.Replace('/', '\\');

						DocumentInfo di = new DocumentInfo();
						di.DocumentDisplayName = Path.GetFileName(spath);
						di.DocumentGroupName = Path.GetFileName(spath);
						di.DocumentName = spath;
						di.DocumentType = (DocumentType)(-2);
						return di;
					}
				}
			}
			catch (Exception ex)
			{
				ApplicationLog.WriteError(ex);
				_failed = true;
			}
			return null;
		}

		private bool IsAcrobat(string s)
		{
			return string.Equals(s, "acrord32.exe", StringComparison.InvariantCultureIgnoreCase);
		}

		private static object InvokeMember(object o, string methodName, BindingFlags bindingFlags,
			params object[] attributes)
		{
			return o.GetType().InvokeMember(methodName, bindingFlags, null, o, attributes);
		}
	}
}
