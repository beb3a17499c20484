/*
 * Tests drive the main window and its code, result and config pages by finding controls in the
 * form's tree and calling their handlers directly, so no user input is needed. xUnit builds a new
 * instance for each test, so the constructor and Dispose delete the program's saved files before
 * and after every test. The helpers walk the control tree depth-first and pick controls by type,
 * by multiline flag or by button caption. Each test then checks visible text, saved files, or the
 * settings a fresh form loads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The program keeps its files beside itself, so the tests share them and run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MainFormTests : IDisposable {
	static readonly string[] ProgramFiles = { "ConfigFile.dat", "Test.exe", "p1.txt", "p2.txt", "p3.txt", "p4.txt", "p5.txt" };

	public MainFormTests() { RemoveProgramFiles(); }

	public void Dispose() { RemoveProgramFiles(); }

	static void RemoveProgramFiles() {
		// File.Delete raises no error for an absent file, so this cleanup works whether or not the
		// test created each file.
		foreach(string name in ProgramFiles) File.Delete(ChokottoCSUtils.ToFullPathName(name));
	}

	/// <summary>
	/// Yields each control before its children, recursing into every nested container, so First in
	/// Find returns the earliest match in that order.
	/// </summary>
	static IEnumerable<Control> AllControls(Control parent) {
		foreach(Control child in parent.Controls) {
			yield return child;
			foreach(Control grandChild in AllControls(child)) yield return grandChild;
		}
	}

	static T Find<T>(Control parent, Func<T, bool> match) where T : Control {
		// First throws when nothing matches, so a missing control fails the test at once.
		return AllControls(parent).OfType<T>().First(match);
	}

	static T Page<T>(MainForm form) where T : TabPage {
		return Find<T>(form, page => true);
	}

	static TextBox Editor(MainForm form) {
		// The code page's multiline box is the snippet editor; its single-line box holds the
		// program arguments, as Run uses below.
		return Find<TextBox>(Page<CodeTabPage>(form), box => box.Multiline);
	}

	static Button ButtonOf(Control parent, string text) {
		return Find<Button>(parent, button => button.Text == text);
	}

	static string Run(string snippet, string appArg = "") {
		MainForm form = new MainForm();
		Editor(form).Text = snippet;
		Find<TextBox>(Page<CodeTabPage>(form), box => !box.Multiline).Text = appArg;
		// The handler is called directly with a null sender, so the run happens synchronously on
		// the test thread.
		form.executeBtnClicked(null, EventArgs.Empty);
		return Page<ResultTabPage>(form).GetDisplayString();
	}

	[Fact]
	public void StartFadesTheWindowInOnTheUiThread() {
		// Makes the window throw if the fade-in touches it from another thread.
		Control.CheckForIllegalCrossThreadCalls = true;
		try {
			// WinForms needs a single-threaded apartment thread to run the message loop that Main
			// starts.
			Thread ui = new Thread(ChokottoCS.Main);
			ui.IsBackground = true;
			ui.SetApartmentState(ApartmentState.STA);
			ui.Start();
			MainForm form = null;
			// Polls every 20 ms, up to 500 times (about 10 s), until a MainForm is open and its
			// fade-in has reached full opacity.
			for(int tick = 0; tick < 500 && (form == null || form.Opacity < 1.0); tick++) {
				Thread.Sleep(20);
				form = Application.OpenForms.OfType<MainForm>().FirstOrDefault();
			}
			Assert.True(form.Opacity >= 1.0);
			// Close is marshalled onto the UI thread; closing the main form ends Main's loop, so
			// the thread should finish within 5 s.
			form.Invoke(new MethodInvoker(form.Close));
			Assert.True(ui.Join(5000));
		} finally {
			// The flag is process-wide, and the other tests touch forms from the test thread, so
			// it is switched off again even when an assertion fails.
			Control.CheckForIllegalCrossThreadCalls = false;
		}
	}

	[Fact]
	public void ExecuteShowsTheSnippetsOutputWithItsArgs() {
		string output = Run("Console.WriteLine(args.Length); foreach(string arg in args) Console.WriteLine(arg);", "a b");
		// The argument "a b" reaches the snippet as two args; splitting on both CR and LF and
		// dropping empties makes the check independent of line-ending style.
		Assert.Equal(new[] { "2", "a", "b" }, output.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
	}

	[Fact]
	public void ExecuteShowsCompileErrors() {
		Assert.StartsWith("Code have 1 errors", Run("NoSuchMethod();"));
	}

	[Fact]
	public void ExecutePrintsAnExceptionTheSnippetThrows() {
		string output = Run("throw new InvalidOperationException(\"boom\");");
		Assert.Contains("---- catched Exception ----", output);
		Assert.Contains("boom", output);
	}

	[Fact]
	public void PagesKeepTheirTextClearEmptiesTheEditorAndSavedPagesLoad() {
		// Written before the form is built; the test expects selector index 1 to show this file's
		// text.
		File.WriteAllText(ChokottoCSUtils.ToFullPathName("p2.txt"), "saved page");
		MainForm form = new MainForm();
		CodeTabPage code = Page<CodeTabPage>(form);
		ComboBox pages = Find<ComboBox>(code, box => true);
		TextBox editor = Editor(form);
		editor.Text = "first page";
		pages.SelectedIndex = 1;
		Assert.Equal("saved page", code.GetCurrentPage());
		pages.SelectedIndex = 0;
		Assert.Equal("first page", code.GetCurrentPage());
		// The Clear button itself is passed as the sender.
		code.btnClicked(ButtonOf(code, "Clear"), EventArgs.Empty);
		Assert.Equal("", editor.Text);
	}

	[Fact]
	public void ReferenceButtonsAddDeleteAndRestoreDefaults() {
		ConfigTabPage config = Page<ConfigTabPage>(new MainForm());
		TextBox name = Find<TextBox>(config, box => !box.Multiline);
		ListBox list = Find<ListBox>(config, box => true);
		// With the name box still empty, Add leaves the list equal to the defaults.
		config.btnClicked(ButtonOf(config, "Add"), EventArgs.Empty);
		Assert.Equal(ChokottoCSUtils.REFERENCED_LIBS, config.ReferenceLibs);
		name.Text = "Extra.dll";
		config.btnClicked(ButtonOf(config, "Add"), EventArgs.Empty);
		Assert.Equal(ChokottoCSUtils.REFERENCED_LIBS.Concat(new[] { "Extra.dll" }), config.ReferenceLibs);
		// With no selection, Del removes nothing, so the count stays at defaults plus one.
		list.SelectedIndex = -1;
		config.btnClicked(ButtonOf(config, "Del"), EventArgs.Empty);
		Assert.Equal(ChokottoCSUtils.REFERENCED_LIBS.Length + 1, config.ReferenceLibs.Length);
		list.SelectedIndex = 0;
		config.btnClicked(ButtonOf(config, "Del"), EventArgs.Empty);
		Assert.Equal(ChokottoCSUtils.REFERENCED_LIBS.Skip(1).Concat(new[] { "Extra.dll" }), config.ReferenceLibs);
		config.btnClicked(ButtonOf(config, "To Default"), EventArgs.Empty);
		Assert.Equal(ChokottoCSUtils.REFERENCED_LIBS, config.ReferenceLibs);
	}

	[Fact]
	public void ClosingSavesTheSettingsAndPagesForTheNextStartAndDeletesTestExe() {
		MainForm form = new MainForm();
		Editor(form).Text = "edited page";
		ConfigTabPage config = Page<ConfigTabPage>(form);
		Find<TextBox>(config, box => box.Multiline && !box.ReadOnly).Text = "using System;\r\nusing System.Text;";
		Find<CheckBox>(config, box => true).Checked = true;
		Find<TextBox>(config, box => !box.Multiline).Text = "Extra.dll";
		config.btnClicked(ButtonOf(config, "Add"), EventArgs.Empty);
		File.WriteAllText(ChokottoCSUtils.ToFullPathName("Test.exe"), "");
		// The closing handler is called directly with a fresh CancelEventArgs rather than closing
		// a shown window.
		form.WhenClosing(form, new CancelEventArgs());
		Assert.False(File.Exists(ChokottoCSUtils.ToFullPathName("Test.exe")));
		// A second form reads back what the closing handler saved: page text, namespaces, the
		// checkbox and the references.
		MainForm next = new MainForm();
		Assert.Equal("edited page", Page<CodeTabPage>(next).GetCurrentPage());
		ConfigData loaded = Page<ConfigTabPage>(next).CreateConfigData();
		Assert.Equal(config.NameSpaces, loaded.NameSpaces);
		Assert.True(next.IsImmed);
		Assert.Equal(config.ReferenceLibs, loaded.ReferenceLibs);
	}

	[Fact]
	public void ADamagedConfigFileGivesTheDefaults() {
		// The defaults are taken first, while no config file exists yet.
		ConfigData defaults = Page<ConfigTabPage>(new MainForm()).CreateConfigData();
		// An arbitrary three-byte file stands in for a damaged settings file.
		File.WriteAllBytes(ChokottoCSUtils.ToFullPathName("ConfigFile.dat"), new byte[] { 1, 65, 1 });
		MainForm form = new MainForm();
		ConfigData loaded = Page<ConfigTabPage>(form).CreateConfigData();
		Assert.Equal(defaults.NameSpaces, loaded.NameSpaces);
		Assert.False(form.IsImmed);
		Assert.Equal(defaults.ReferenceLibs, loaded.ReferenceLibs);
	}

	[Fact]
	public void ReadingAMissingFileGivesEmptyAndWritingEmptyDeletesTheFile() {
		// p5.txt is absent here because the constructor deleted it.
		string path = ChokottoCSUtils.ToFullPathName("p5.txt");
		Assert.Equal("", ChokottoCSUtils.ReadAllStringFromFile(path));
		ChokottoCSUtils.WriteAllStringToFile(path, "text");
		Assert.Equal("text", ChokottoCSUtils.ReadAllStringFromFile(path));
		ChokottoCSUtils.WriteAllStringToFile(path, "");
		Assert.False(File.Exists(path));
	}

	[Fact]
	public void HelloClosesOnOk() {
		VersionForm hello = new VersionForm();
		hello.Show();
		// The test expects clicking OK on the shown window to close and dispose it.
		ButtonOf(hello, "OK").PerformClick();
		Assert.True(hello.IsDisposed);
	}
}
