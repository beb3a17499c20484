/*
 * Hosts a small scratchpad for C# snippets: a form with Code, Result and Config tabs that fades in
 * when shown. On Execute, the text of the current code page and the configured using lines are
 * substituted into a template, compiled to an executable with CodeDom, and run. The program's
 * standard output, or the list of compile errors, is written to the Result tab. The config tab is
 * filled from a binary file when the form is built, and it is written back when the form closes,
 * along with the five code pages. The fade-in timer polls the form's immediate flag, which comes
 * from the config tab.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using System.CodeDom.Compiler;
using System.Reflection;
using Microsoft.CSharp;

/// <summary>
/// Entry class. The form and the fade timer are static so that the static timer callback can reach
/// them.
/// </summary>
public sealed class ChokottoCS {
	static MainForm _mf;
	static Timer _openingTimer;
	/// <summary>
	/// The timer starts before ShowDialog, but a Windows Forms timer ticks only through the
	/// thread's message loop, so the first tick comes once ShowDialog is pumping messages.
	/// ShowDialog blocks until the form closes.
	/// </summary>
	[STAThread]	public static void Main() {
		_mf = new MainForm();
		_openingTimer = new Timer();
		// Together with the 0.05 step in opening, this 20 ms interval sets the fade-in speed.
		_openingTimer.Interval = 20;
		_openingTimer.Tick += new EventHandler( opening );
		_openingTimer.Start();
		_mf.ShowDialog();
	}
	/// <summary>
	/// Shared across ticks. It starts at 0 to match the form's initial Opacity of 0.
	/// </summary>
	static double _opacity = 0.0;
	/// <summary>
	/// Runs on the UI thread every 20 ms once the dialog's message loop runs. Opacity rises by 0.05
	/// per tick, so a full fade-in takes about 21 ticks, roughly 0.4 s.
	/// </summary>
	public static void opening(object sender, EventArgs e) {
		// While immediate display is off, each tick raises opacity one step. Once the value has
		// passed 1.0 the timer is disposed, so no later tick runs.
		if(!_mf.IsImmed) {
			if(_opacity > 1.0) _openingTimer.Dispose();
			_mf.Opacity = _opacity;
			_opacity += 0.05;
		} else {
			// With immediate display on, the first tick jumps to full opacity and stops the timer
			// at once.
			_opacity = 1.0;
			_mf.Opacity = _opacity;
			_openingTimer.Dispose();
		}
	}
}
public sealed class MainForm : Form {
	TabControl		_tabControl;
	CodeTabPage		_codePage;
	ResultTabPage	_resultPage;
	ConfigTabPage	_configPage;
	Button			_btnExecute;
	/// <summary>
	/// Reads the config tab's checkbox, so it is valid only after SetForms has created _configPage.
	/// The fade timer depends on it.
	/// </summary>
	public bool IsImmed {
		get { return _configPage.IsImmed; }
	}
	public MainForm() {
		Assembly myAssembly = Assembly.GetExecutingAssembly();
		FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
		Icon	icon = new Icon(myAssembly.GetManifestResourceStream(ChokottoCSUtils.THIS_APP_ICON_NAME));
		Icon = icon;
		Text = ChokottoCSUtils.THIS_APP_NAME;
		Size= new Size(ChokottoCSUtils.FORM_WIDTH,ChokottoCSUtils.FORM_HEIGHT);
		// The form starts fully transparent, and the timer in ChokottoCS raises its opacity.
		Opacity = 0.0;
		MaximizeBox = false;
		Closing += new CancelEventHandler(WhenClosing);
		SetForms();
        // Runs after SetForms so the code page and its edit box already exist.
        _codePage.EditFocus();
	}
	/// <summary>
	/// Builds the tab control. The config page is built from the saved file when that file can be
	/// read, and from defaults otherwise.
	/// </summary>
	void SetForms() {
		//Tab Control
		_tabControl = new TabControl();
		_tabControl.Size = new Size(ChokottoCSUtils.TAB_WIDTH,ChokottoCSUtils.TAB_HEIGHT);
		_tabControl.Location = new Point(5,5);
		_codePage	= new CodeTabPage();
		_resultPage	= new ResultTabPage();
		string filePath = ChokottoCSUtils.ToFullPathName(ChokottoCSUtils.CONFIG_FILE_NAME);
		if(File.Exists(filePath)) {
			// The file is read in the same order WhenClosing writes it: template string,
			// immediate flag, namespaces string, a count, then that many reference strings.
			// Changing either side alone breaks loading.
			FileStream configFileStream = new FileStream(filePath, FileMode.Open);
			try {
				BinaryReader configReader = new BinaryReader(configFileStream);
				ConfigData configData = new ConfigData();
				configData.CodeTemplate = configReader.ReadString();
				configData.IsImmed = configReader.ReadBoolean();
				configData.NameSpaces = configReader.ReadString();
				string[] referenceLibs = new string[configReader.ReadInt32()];
				for(int i = 0;i < referenceLibs.Length;i++) {
					referenceLibs[i] = configReader.ReadString();
				}
				configData.ReferenceLibs = referenceLibs;
				_configPage = new ConfigTabPage(configData);
				configFileStream.Close();
			} catch {
				_configPage = new ConfigTabPage();
			} finally {
				configFileStream.Close();
			}
		} else {
			_configPage = new ConfigTabPage();
		}
		// Adds the tabs in the order Code, Result, Config, and the Code tab is selected first.
		_tabControl.Controls.AddRange( new Control[]{_codePage,_resultPage,_configPage}  );
		_tabControl.SelectedTab = _codePage;
		Controls.Add(_tabControl);
		//Button
		_btnExecute = new Button();
		_btnExecute.Text = "Execute";
		_btnExecute.Location = new Point(5,410);
		_btnExecute.Click += new EventHandler(executeBtnClicked);
		Controls.Add(_btnExecute);
	}
	public void WhenClosing(object sender, System.ComponentModel.CancelEventArgs e) {
		//Configをバイナリに保存しておく
		string filePath = ChokottoCSUtils.ToFullPathName(ChokottoCSUtils.CONFIG_FILE_NAME);
		// FileMode.Create truncates an existing file, so after a successful write it holds only
		// the current settings.
		FileStream configFileStream = new FileStream(filePath, FileMode.Create);
		try {
			BinaryWriter configWriter = new BinaryWriter(configFileStream);
			ConfigData configData = _configPage.CreateConfigData();
			configWriter.Write(configData.CodeTemplate);
			configWriter.Write(configData.IsImmed);
			configWriter.Write(configData.NameSpaces);
			// The count is written before the strings so that SetForms can size its array before
			// reading them.
			configWriter.Write(configData.ReferenceLibs.Length);
			foreach(string referenceLib in configData.ReferenceLibs) {
				configWriter.Write(referenceLib);
			}
			configWriter.Flush();
			configFileStream.Close();
		} catch(Exception ex) {
			MessageBox.Show(ex.ToString(),"warn");
		} finally {
			configFileStream.Close();
		}
		_codePage.SavePages();
		//Exe削除
		string appExeName = ChokottoCSUtils.ToFullPathName(ChokottoCSUtils.COMPILED_OBJECT_NAME);
		if(File.Exists(appExeName)) File.Delete(appExeName);
		//終了間際
		if(!IsImmed) {
			while(Opacity > 0.0) {
				System.Threading.Thread.Sleep(20);
				Opacity -= 0.05;
			}
		}
	}
	/// <summary>
	/// Flow of one run: build the source, clear and show the Result tab, compile, then show either
	/// the errors or the program's output.
	/// </summary>
	public void executeBtnClicked(object sender, EventArgs e) {
		string	sourceCode = createCompileCode();
		// createCompileCode returns an empty string when the current page is blank or whitespace
		// only.
		if( sourceCode.Length == 0) {
			MessageBox.Show("No code to run !","ChottoCS",MessageBoxButtons.OK,MessageBoxIcon.Information);
			return;
		}
		// Clearing happens before compiling so output from the previous run does not mix with the
		// new results.
		_resultPage.InitDisplay();
		_tabControl.SelectedTab = _resultPage;
		CompilerResults	results = Compile( sourceCode );
		if(results.Errors.Count > 0) {
			ShowCompileErrors(results);
		} else {
			runObject(results);
		}
	}
	/// <summary>
	/// Compiles to a fixed output path in the app's folder, referencing the assemblies listed on
	/// the config tab. GenerateExecutable needs an entry point, which the template's Main supplies.
	/// </summary>
	CompilerResults Compile( string argSource ) {
		CSharpCodeProvider	csp = new CSharpCodeProvider();
		ICodeCompiler		code = csp.CreateCompiler();
		CompilerParameters	cp = new CompilerParameters();
		string outputAppName = ChokottoCSUtils.ToFullPathName(ChokottoCSUtils.COMPILED_OBJECT_NAME);
		cp.OutputAssembly = outputAppName;
		cp.GenerateExecutable = true;
		cp.ReferencedAssemblies.AddRange(_configPage.ReferenceLibs);
		return code.CompileAssemblyFromSource(cp,argSource);
	}
	/// <summary>
	/// Fills the configured template by plain string replacement. For example, the namespace tag
	/// becomes the using lines typed on the config tab, and the run-code tag becomes the page text.
	/// A page of only whitespace yields an empty string, even though the template is not empty.
	/// </summary>
	string createCompileCode() {
		string	code = _configPage.CodeTemplate;
		string	pageCode = _codePage.GetCurrentPage();
		if(pageCode.Trim().Length == 0) {
			code = "";
		} else {
			// Namespaces are substituted before the page code, so any tag text inside the page
			// code is left exactly as typed.
			code = code.Replace(ChokottoCSUtils.REPLACE_TAG_NAME_SPACE,_configPage.NameSpaces);
			code = code.Replace(ChokottoCSUtils.REPLACE_TAG_RUN_CODE,pageCode);
		}
		return code;
	}
	/// <summary>
	/// Replaces the Result text with a header giving the error count, followed by each error's
	/// ToString on its own line.
	/// </summary>
	void ShowCompileErrors( CompilerResults argResults ) {
		StringBuilder	strBld = new StringBuilder();
		strBld.Append( string.Format("Code have {0} errors... \r\n\r\n",argResults.Errors.Count) );
		for(int i = 0;i < argResults.Errors.Count;i++) {
			strBld.Append( argResults.Errors[i].ToString() );
			strBld.Append("\r\n");
		}
		_resultPage.SetResult( strBld.ToString() );
	}
	/// <summary>
	/// Runs the built executable with no console window. The App Arg text is passed as one command
	/// line string. UseShellExecute must be false for RedirectStandardOutput to work.
	/// </summary>
	void runObject( CompilerResults argResults ) {
		Process	process = new Process();
		process.StartInfo.RedirectStandardOutput = true;
		string	appExeName = ChokottoCSUtils.ToFullPathName(ChokottoCSUtils.COMPILED_OBJECT_NAME);
		process.StartInfo.FileName = appExeName;
		process.StartInfo.Arguments = _codePage.GetApplicationArg();
		process.StartInfo.UseShellExecute = false;
		process.StartInfo.CreateNoWindow = true;
		process.Start();
		StreamReader	reader = process.StandardOutput;
		// ReadToEnd returns only when the child's output stream ends, so the text usually arrives
		// in one piece and the UI thread waits until then.
		while( !process.HasExited ) {
			_resultPage.AppendDisplayString(reader.ReadToEnd());
		}
		// WaitForExit makes sure the process has fully exited, and any output not yet read is
		// appended afterwards.
		process.WaitForExit();
		_resultPage.AppendDisplayString(reader.ReadToEnd());
		process.Dispose();
	}
}
/// <summary>
/// Keeps five code pages as combo box items and shows one at a time in the edit box. Text moves
/// between the edit box and the items only on page switch, Execute and save.
/// </summary>
public sealed class CodeTabPage : TabPage {
	ComboBox	_cmbbxPageSelect;
	TextBox		_editCode;
	TextBox		_appArg;
	Button		_btnClear;
	/// <summary>
	/// Index of the page whose text is in the edit box. During SelectPageChanged it still holds the
	/// old index while the combo box already shows the new one.
	/// </summary>
	int _selectedPage;
	public CodeTabPage() {
		Text = "Code";
		_selectedPage = 0;
		setForms();
		// Must run after setForms, because it fills the items that setForms creates.
		initDatas();
		ComboBoxItemData item = (ComboBoxItemData)_cmbbxPageSelect.Items[_selectedPage];
		_editCode.Text = item.GetValue();
        _editCode.Focus();
    }
	void setForms() {
		_cmbbxPageSelect = new ComboBox();
		_cmbbxPageSelect.Location = new Point(0,0);
		_cmbbxPageSelect.TabIndex = 1;
		// The items start empty and initDatas loads them from files. Five items match the fixed
		// indexes 0 to 4 used in initDatas and SavePages.
		_cmbbxPageSelect.Items.Add( new ComboBoxItemData("-- 1 --","") );
		_cmbbxPageSelect.Items.Add( new ComboBoxItemData("-- 2 --","") );
		_cmbbxPageSelect.Items.Add( new ComboBoxItemData("-- 3 --","") );
		_cmbbxPageSelect.Items.Add( new ComboBoxItemData("-- 4 --","") );
		_cmbbxPageSelect.Items.Add( new ComboBoxItemData("-- 5 --","") );
		// DropDownList stops typing in the combo box, so SelectedIndex always names one of the
		// five items.
		_cmbbxPageSelect.DropDownStyle = ComboBoxStyle.DropDownList;
		// Set before the handler is attached, so the initial selection does not fire
		// SelectPageChanged.
		_cmbbxPageSelect.SelectedIndex = _selectedPage;
		_cmbbxPageSelect.SelectedIndexChanged += new EventHandler(SelectPageChanged);
		Controls.Add(_cmbbxPageSelect);
		Label		appArgLabel = new Label();
		appArgLabel.Text = "App Arg:";
		appArgLabel.Size = new Size(appArgLabel.PreferredWidth , appArgLabel.PreferredHeight);
		appArgLabel.Location = new Point(0,_cmbbxPageSelect.Bottom + 5);
		appArgLabel.TextAlign = ContentAlignment.BottomCenter;
		Controls.Add(appArgLabel);
		_appArg = new TextBox();
		_appArg.Location = new Point(appArgLabel.Right, _cmbbxPageSelect.Bottom + 5);
		// The label plus the argument box together span TEXT_WIDTH.
		_appArg.Size = new Size( ChokottoCSUtils.TEXT_WIDTH-appArgLabel.Width, _appArg.PreferredHeight );
		_appArg.TabIndex = 2;
		Controls.Add(_appArg);
		Label		codeLabel = new Label();
		codeLabel.Text = "Code";
		codeLabel.Size = new Size(codeLabel.PreferredWidth , codeLabel.PreferredHeight);
		codeLabel.Location = new Point(0,_appArg.Bottom + 5);
		codeLabel.TextAlign = ContentAlignment.BottomCenter;
		Controls.Add(codeLabel);
		_editCode = new TextBox();
		_editCode.Size = new Size(ChokottoCSUtils.TEXT_WIDTH,280);
		_editCode.Location = new Point(0,codeLabel.Bottom + 2);
		_editCode.Multiline = true;
		_editCode.AcceptsReturn = true;
		_editCode.AcceptsTab = true;
		_editCode.WordWrap = false;
		// TabIndex 0 puts the code box first in tab order, ahead of the combo box (1) and the
		// argument box (2).
		_editCode.TabIndex = 0;
		Controls.Add(_editCode);
		_btnClear = new Button();
		_btnClear.Text = "Clear";
		_btnClear.Click += new EventHandler(btnClicked);
		_btnClear.Location = new Point(295, _editCode.Bottom + 2);
		Controls.Add(_btnClear);
	}
	void initDatas() {
		ComboBoxItemData item = (ComboBoxItemData)_cmbbxPageSelect.Items[0];
		item.SetValue( ChokottoCSUtils.ReadAllStringFromFile( ChokottoCSUtils.ToFullPathName(ChokottoCSUtils.PAGE_1_FILE) ) );
		item = (ComboBoxItemData)_cmbbxPageSelect.Items[1];
		item.SetValue( ChokottoCSUtils.ReadAllStringFromFile( ChokottoCSUtils.ToFullPathName(ChokottoCSUtils.PAGE_2_FILE)) );
		item = (ComboBoxItemData)_cmbbxPageSelect.Items[2];
		item.SetValue( ChokottoCSUtils.ReadAllStringFromFile( ChokottoCSUtils.ToFullPathName(ChokottoCSUtils.PAGE_3_FILE)) );
		item = (ComboBoxItemData)_cmbbxPageSelect.Items[3];
		item.SetValue( ChokottoCSUtils.ReadAllStringFromFile( ChokottoCSUtils.ToFullPathName(ChokottoCSUtils.PAGE_4_FILE)) );
		item = (ComboBoxItemData)_cmbbxPageSelect.Items[4];
		item.SetValue( ChokottoCSUtils.ReadAllStringFromFile( ChokottoCSUtils.ToFullPathName(ChokottoCSUtils.PAGE_5_FILE)) );
	}
	/// <summary>
	/// The order of steps matters. The edit text is stored into the old item, using _selectedPage,
	/// before that index is updated. Switching from page 1 to page 3 saves the box into item 0,
	/// then loads item 2. Updating the index first would write page 1's text over page 3.
	/// </summary>
	public void SelectPageChanged(object sender, EventArgs e) {
		ComboBoxItemData item = (ComboBoxItemData)_cmbbxPageSelect.Items[_selectedPage];
		item.SetValue(_editCode.Text);
		_selectedPage = _cmbbxPageSelect.SelectedIndex;
		item = (ComboBoxItemData)_cmbbxPageSelect.Items[_selectedPage];
		_editCode.Text = item.GetValue();
        _editCode.Focus();
    }
	/// <summary>
	/// Copies the edit box into the current item when the indices agree, so Execute sees unsaved
	/// edits. It then returns that page's text.
	/// </summary>
	public string GetCurrentPage() {
		ComboBoxItemData item = (ComboBoxItemData)_cmbbxPageSelect.Items[_selectedPage];
		if(_selectedPage == _cmbbxPageSelect.SelectedIndex) item.SetValue(_editCode.Text);
		return item.GetValue();
	}
	public string GetApplicationArg() {
		return _appArg.Text;
	}
    public void EditFocus() {
        _editCode.Focus();

    }
    /// <summary>
    /// Called when the main form closes; the page in view is written from the edit box because its
    /// item may be stale.
    /// </summary>
    public void SavePages() {
		string val="";
		//p1
		ComboBoxItemData item = (ComboBoxItemData)_cmbbxPageSelect.Items[0];
		val = item.GetValue() ;
		// Only the page in view can differ from its item, because other pages were stored when the
		// user switched away from them.
		if(_selectedPage == 0) val = _editCode.Text ;
		ChokottoCSUtils.WriteAllStringToFile( ChokottoCSUtils.ToFullPathName(ChokottoCSUtils.PAGE_1_FILE) ,val );
		//p2
		item = (ComboBoxItemData)_cmbbxPageSelect.Items[1];
		val = item.GetValue() ;
		if(_selectedPage == 1) val = _editCode.Text ;
		ChokottoCSUtils.WriteAllStringToFile( ChokottoCSUtils.ToFullPathName(ChokottoCSUtils.PAGE_2_FILE) ,val );
		//p3
		item = (ComboBoxItemData)_cmbbxPageSelect.Items[2];
		val = item.GetValue() ;
		if(_selectedPage == 2) val = _editCode.Text ;
		ChokottoCSUtils.WriteAllStringToFile( ChokottoCSUtils.ToFullPathName(ChokottoCSUtils.PAGE_3_FILE) ,val );
		//p4
		item = (ComboBoxItemData)_cmbbxPageSelect.Items[3];
		val = item.GetValue() ;
		if(_selectedPage == 3) val = _editCode.Text ;
		ChokottoCSUtils.WriteAllStringToFile( ChokottoCSUtils.ToFullPathName(ChokottoCSUtils.PAGE_4_FILE) ,val );
		//p5
		item = (ComboBoxItemData)_cmbbxPageSelect.Items[4];
		val = item.GetValue() ;
		if(_selectedPage == 4) val = _editCode.Text ;
		ChokottoCSUtils.WriteAllStringToFile( ChokottoCSUtils.ToFullPathName(ChokottoCSUtils.PAGE_5_FILE) ,val );
	}
	/// <summary>
	/// Clear empties only the edit box. The page's item keeps its old text until the next switch,
	/// Execute or save writes the now-empty box over it.
	/// </summary>
	public void btnClicked(object sender, EventArgs e) {
		if(sender == _btnClear) {
			_editCode.Clear();
		}
	}
}
/// <summary>
/// Result display: a read-only text box that InitDisplay clears, SetResult replaces and
/// AppendDisplayString extends.
/// </summary>
public sealed class ResultTabPage : TabPage {
	TextBox	_result;
	public ResultTabPage() {
		Text = "Result";
		_result = new TextBox();
		_result.Size = new Size(ChokottoCSUtils.TEXT_WIDTH,377);
		_result.Location = new Point(0,0);
		_result.Multiline = true;
		_result.ScrollBars = ScrollBars.Vertical;
		_result.ReadOnly = true;
		// A read-only TextBox normally draws with a grey background, so this keeps the output on
		// white.
		_result.BackColor = Color.White;
		Controls.Add(_result);
	}
	public void InitDisplay() {
		_result.Clear();
	}
	public void SetResult(string argResult) {
		_result.Text = argResult;
	}
	public string GetDisplayString() {
		return _result.Text;
	}
	public void AppendDisplayString(string argStr) {
		_result.AppendText(argStr);
	}
}
/// <summary>
/// Config tab whose properties read the controls live. The parameterless constructor gives
/// defaults, and the ConfigData constructor overlays saved values on top of them.
/// </summary>
public sealed class ConfigTabPage : TabPage {
	CheckBox	_chkImmed;
	TextBox		_txtbxNameSpace;
	TextBox		_txtbxTemplateCode;
	ListBox		_lstReferenceLibs;
	TextBox		_txtbxAddRefLib;
	Button		_btnAddRefLibAdd;
	Button		_btnAddRefLibDel;
	Button		_btnAddRefLibToDefault;
	Button		_btnHello;
	public bool IsImmed {
		get { return _chkImmed.Checked; }
	}
	public string NameSpaces {
		get { return _txtbxNameSpace.Text; }
	}
	public string CodeTemplate {
		get { return _txtbxTemplateCode.Text; }
	}
	/// <summary>
	/// Builds a new array on each call, in list order. The cast requires every list item to be a
	/// string.
	/// </summary>
	public string[] ReferenceLibs {
		get {
			string[] referenceLibs =  new string[_lstReferenceLibs.Items.Count];
			for(int i = 0;i < _lstReferenceLibs.Items.Count;i++) {
				referenceLibs[i] = (string)_lstReferenceLibs.Items[i];
			}
			return referenceLibs;
		}
	}
	public ConfigTabPage() {
		Text = "Config";
		setForms();
		initDatas();
	}
	/// <summary>
	/// Chains to this() so the controls and defaults exist first. The list is cleared so the saved
	/// references replace the defaults rather than being added to them.
	/// </summary>
	public ConfigTabPage(ConfigData argConfig) : this()  {
		_txtbxTemplateCode.Text = argConfig.CodeTemplate;
		_chkImmed.Checked = argConfig.IsImmed;
		_txtbxNameSpace.Text = argConfig.NameSpaces;
		_lstReferenceLibs.Items.Clear();
		_lstReferenceLibs.Items.AddRange(argConfig.ReferenceLibs);
	}
	void setForms() {
		GroupBox	grpAdds = new GroupBox();
		grpAdds.Text = "using NameSpaces";
		grpAdds.Size = new Size(370,80);
		grpAdds.Location = new Point(0,0);
		_txtbxNameSpace =  new TextBox();
		_txtbxNameSpace.Size = new Size(grpAdds.Width - 10 ,grpAdds.Height - 19);
		_txtbxNameSpace.ScrollBars = ScrollBars.Vertical;
		_txtbxNameSpace.Location = new Point(5,15);
		_txtbxNameSpace.Multiline = true;
		_txtbxNameSpace.AcceptsReturn = true;
		_txtbxNameSpace.AcceptsTab = true;
		_txtbxNameSpace.WordWrap = false;
		_txtbxNameSpace.Text = "using System;\r\nusing System.Collections;";
		grpAdds.Controls.Add(_txtbxNameSpace);
		Controls.Add(grpAdds);
		GroupBox	grpConfig = new GroupBox();
		grpConfig.Text = "Config";
		grpConfig.Size = new Size(370,289);
		grpConfig.Location = new Point(0,grpAdds.Bottom + 3);
		_chkImmed = new CheckBox();
		_chkImmed.Location = new Point(5,15);
		_chkImmed.Text = "Show Immediately";
		_chkImmed.Size = new Size(195 , _chkImmed.Height);
		grpConfig.Controls.Add(_chkImmed);
		GroupBox	grpRefLib = new GroupBox();
		grpRefLib.Text = ".Net Reference Libs";
		grpRefLib.Size = new Size(195,125);
		grpRefLib.Location = new Point(5,_chkImmed.Bottom);
		_lstReferenceLibs = new ListBox();
		_lstReferenceLibs.Size = new Size(grpRefLib.Width - 10, 70);
		_lstReferenceLibs.Location = new Point(5,15);
		// The same list that the To Default button restores.
		_lstReferenceLibs.Items.AddRange(ChokottoCSUtils.REFERENCED_LIBS);
		grpRefLib.Controls.Add(_lstReferenceLibs);
		_txtbxAddRefLib = new TextBox();
		_txtbxAddRefLib.Size = new Size(grpRefLib.Width - 10 - 33 , 15);
		_txtbxAddRefLib.Location = new Point(5, _lstReferenceLibs.Bottom - 5);
		grpRefLib.Controls.Add(_txtbxAddRefLib);
		_btnAddRefLibAdd = new Button();
		_btnAddRefLibAdd.Text = "Add";
		_btnAddRefLibAdd.Size = new Size(grpRefLib.Width - 10 - _txtbxAddRefLib.Width , _txtbxAddRefLib.Height);
		_btnAddRefLibAdd.Location = new Point(_txtbxAddRefLib.Right , _txtbxAddRefLib.Top);
		_btnAddRefLibAdd.Click += new EventHandler(btnClicked);
		grpRefLib.Controls.Add(_btnAddRefLibAdd);
		_btnAddRefLibDel = new Button();
		_btnAddRefLibDel.Text = "Del";
		_btnAddRefLibDel.Size = new Size(_btnAddRefLibDel.Width , _txtbxAddRefLib.Height);
		_btnAddRefLibDel.Location = new Point(5,_btnAddRefLibAdd.Bottom);
		_btnAddRefLibDel.Click += new EventHandler(btnClicked);
		grpRefLib.Controls.Add(_btnAddRefLibDel);
		_btnAddRefLibToDefault = new Button();
		_btnAddRefLibToDefault.Text = "To Default";
		_btnAddRefLibToDefault.Size = new Size(_btnAddRefLibToDefault.Width , _txtbxAddRefLib.Height);
		_btnAddRefLibToDefault.Location = new Point(_btnAddRefLibDel.Right,_btnAddRefLibAdd.Bottom);
		_btnAddRefLibToDefault.Click += new EventHandler(btnClicked);
		grpRefLib.Controls.Add(_btnAddRefLibToDefault);
		grpConfig.Controls.Add(grpRefLib);
		Assembly myAssembly = Assembly.GetExecutingAssembly();
		Icon	icon = new Icon(myAssembly.GetManifestResourceStream(ChokottoCSUtils.THIS_APP_ICON_NAME));
		Bitmap	bitmap = icon.ToBitmap();
		_btnHello = new Button();
		_btnHello.FlatStyle = FlatStyle.Popup;
		_btnHello.Image = bitmap;
		_btnHello.Size = new Size(38,38);
		_btnHello.Location = new Point(328,247);
		_btnHello.Click += new EventHandler(btnClicked);
		grpConfig.Controls.Add(_btnHello);
		Controls.Add(grpConfig);
		_txtbxTemplateCode = new TextBox();
		_txtbxTemplateCode.Size = new Size(ChokottoCSUtils.TEXT_WIDTH,70);
		_txtbxTemplateCode.Location = new Point(0,100);
		_txtbxTemplateCode.Multiline = true;
		_txtbxTemplateCode.AcceptsReturn = true;
		_txtbxTemplateCode.AcceptsTab = true;
		_txtbxTemplateCode.WordWrap = false;
		_txtbxTemplateCode.ScrollBars = ScrollBars.Vertical;
		// The template runs the page code inside Main within a try/catch that prints any exception
		// to the console. Exceptions therefore reach the Result tab through redirected output
		// rather than ending the run silently.
		_txtbxTemplateCode.Text ="#NAME_SPACE# \r\n\r\npublic class Test {\r\n\tpublic static void Main(string[] args) {\r\n\t\ttry {\r\n#TEST_CODE#  \r\n\t\t} catch(Exception e) {\r\n\t\t\tConsole.WriteLine(\"---- catched Exception ----\");\r\n\t\t\tConsole.WriteLine( e.ToString() );\r\n\t\t}\r\n\t}\r\n}\r\n";
		// The user cannot edit the template, but a saved template still replaces this text through
		// the ConfigData constructor.
		_txtbxTemplateCode.ReadOnly = true;
	}
	void initDatas() {
		_txtbxNameSpace.Text = "using System;\r\nusing System.Collections;";
	}
	~ConfigTabPage() {
	}
	/// <summary>
	/// Copies the current control values into a new ConfigData. WhenClosing writes it to disk.
	/// </summary>
	public ConfigData CreateConfigData() {
		ConfigData	data = new ConfigData();
		data.CodeTemplate = CodeTemplate;
		data.IsImmed = IsImmed;
		data.NameSpaces = NameSpaces;
		data.ReferenceLibs = ReferenceLibs;
		return data;
	}
	/// <summary>
	/// One handler serves all four buttons, and the sender decides the action. Add ignores empty
	/// text but accepts duplicates. Del removes only the selected entry and does nothing when
	/// nothing is selected (index -1).
	/// </summary>
	public void btnClicked(object sender, EventArgs e) {
		if(sender == _btnAddRefLibAdd) {
			string addLib = _txtbxAddRefLib.Text;
			if(addLib.Length > 0) {
				_lstReferenceLibs.Items.Add( addLib );
				_txtbxAddRefLib.Clear();
			} 
		} else if(sender == _btnAddRefLibDel) {
			int index = _lstReferenceLibs.SelectedIndex;
			if(index >= 0) _lstReferenceLibs.Items.RemoveAt( index );
		} else if(sender == _btnAddRefLibToDefault) {
			_lstReferenceLibs.Items.Clear();
			_lstReferenceLibs.Items.AddRange(ChokottoCSUtils.REFERENCED_LIBS);
		} else if(sender == _btnHello) {
			// Opens VersionForm as a modal dialog owned by this page.
			VersionForm vf = new VersionForm();
			vf.ShowDialog(this);
		}
	}
}
