using System;
using System.IO;
using Finkit.ManicTime.Plugins;
using Finkit.ManicTime.Plugins.Documents;
using Finkit.ManicTime.Shared;
using Xunit;

namespace Plugins.Acrobat.Tests
{
	public class AcrobatRetreiverTests
	{
		private static object[] Register()
		{
			ServiceRegistry registry = new ServiceRegistry();
			new PluginRegistrator(registry);
			return registry.Instances.ToArray();
		}

		private static DocumentInfo Ask(IDocumentRetreiver retreiver, string processName, string windowTitle)
		{
			return retreiver.GetDocument(new ApplicationInfo { ProcessName = processName, WindowTitle = windowTitle });
		}

		[Fact]
		public void RegistersOneAcrobatRetreiver()
		{
			Assert.IsType<AcrobatRetreiver>(Assert.Single(Register()));
		}

		[Fact]
		public void AnswersOnlyReaderAndSwitchesOffAfterLookupFails()
		{
			IDocumentRetreiver retreiver = (IDocumentRetreiver)Register()[0];
			StringWriter log = new StringWriter();
			Console.SetError(log);
			Assert.Null(Ask(retreiver, "notepad.exe", "a.txt"));
			Assert.Equal("", log.ToString());
			Assert.Null(Ask(retreiver, "AcroRd32.exe", "a.pdf"));
			string logged = log.ToString();
			Assert.Contains("Exception", logged);
			Assert.Null(Ask(retreiver, "AcroRd32.exe", "b.pdf"));
			Assert.Equal(logged, log.ToString());
		}
	}
}
