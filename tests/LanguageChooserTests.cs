/*
 * Opens the language chooser on its own STA thread with the connector's settings deleted, picks
 * Polish and clicks Next, then checks the registry holds "pl".
 */
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace FrontEnd.Tests
{
	/// <summary>
	/// In the Installation collection, so it never runs alongside the wizard tests, which set up
	/// and delete the same settings key.
	/// </summary>
	[Collection("Installation")]
	public class LanguageChooserTests
	{
		[Fact]
		public void OffersEnglishAndPolishAndWritesTheChoice()
		{
			Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\DalneRix\MELRENEXConnector2", false);
			Gui.Run(() =>
			{
				using (LanguageChooser.LanguageChooser form = new LanguageChooser.LanguageChooser())
				{
					form.Show();
					// Sorted by name so that index 1 is always the "pl" button, whatever order the
					// group box holds them in.
					RadioButton[] languages = Gui.Find(form, "GroupBoxChooseLanguage").Controls.OfType<RadioButton>().OrderBy(r => r.Name).ToArray();
					Assert.Equal(new[] { "en-gb:English", "pl:Polski" }, languages.Select(r => r.Name + ":" + r.Text));
					languages[1].PerformClick();
					// Choosing Polish switches the form's own texts at once.
					Assert.Equal("Dalej >", Gui.Find(form, "buttonNext").Text);
					((Button)Gui.Find(form, "buttonNext")).PerformClick();
				}
			});
			Assert.Equal("pl", Gui.Value(@"SOFTWARE\DalneRix\MELRENEXConnector2\Languages", "Language"));
		}
	}
}
