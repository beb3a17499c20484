/*
 * Collects the application's shared settings as static constants: form and help-text sizes, help
 * page and config file names, the default using directives, names of commonly used framework DLLs,
 * and a code template whose two tag strings mark where the using lines and the code to run go.
 * Three static helpers handle whole-file text: one reads a file into a string, one writes a string
 * or deletes the file, and one places a file name in the startup folder.
 */
using System;
using System.Collections;

public class ChokottoCSUtils {

	// プログラマ情報
	public const String THIS_APP_NAME	= "Chokotto C#";
	public const String APP_VERSION	= "ver1.0";
	public const String MY_NAME		= "Taro Sample";
	public const String ICON_CREATOR	= "iconmaker";
	public const String MY_MAIL_ADDR	= "author@mail.example";

	// アイコンファイル名
	public const String THIS_APP_ICON_NAME = "kero.ico";

	// ヘルプページファイル
	public const String PAGE_1_FILE	= "p1.txt";
	public const String PAGE_2_FILE	= "p2.txt";
	public const String PAGE_3_FILE	= "p3.txt";
	public const String PAGE_4_FILE	= "p4.txt";
	public const String PAGE_5_FILE	= "p5.txt";


	// ヘルプ画面でのテキストの横幅
	public const int TEXT_WIDTH		= 370;

	// コンパイルして生成されるObjectの名称
	public const String COMPILED_OBJECT_NAME = "Test.exe";



	// 設定情報を格納するファイル名
	public const String CONFIG_FILE_NAME = "ConfigFile.dat";





// 実行するコードのテンプレート指定値

#region プログラムテンプレート指定値	

	public const String CODE_TEMPLATE =
//*** テンプレートここから ***
@"#NAME_SPACE# 

public class Test {
	public static void Main(string[] args) {
		try {
#TEST_CODE#  
		} catch(Exception e) {
			Console.WriteLine(""---- catched Exception ----"");
			Console.WriteLine( e.ToString() );
		}
	}
}
";
//*** テンプレートここまで ***
#endregion


// デフォルトの指定名前空間
public const String DEFAULT_USING_NAME_SPACES =
@"using System;
using System.Collections;";


	// アプリケーションフォームのサイズ
	public const int FORM_WIDTH  = 400;
	public const int FORM_HEIGHT = 465;
	
	// タブペイン等の横幅
	public const int TAB_WIDTH    = 380;
	public const int TAB_HEIGHT   = 400;

	// Replace用テンプレートに把め込むタグ名
	public const String REPLACE_TAG_NAME_SPACE   = "#NAME_SPACE#";
	/// <summary>
	/// Both values must stay identical to the tags written inside CODE_TEMPLATE, since those tags
	/// are the only markers of where the namespace lines and the code to run belong.
	/// </summary>
	public const String REPLACE_TAG_RUN_CODE     = "#TEST_CODE#";




// MainのこのApplicationで使用する外部
public static ArrayList referencedLibs;

// .NET Frameworkにデフォルトで添付されているdllで使用頻度の高いdllをここに保存
public static String[] REFERENCED_LIBS = new String[] {
	"mscorlib.dll",
	"System.dll",
	"System.Configuration.Install.dll",
	"System.Data.dll",
	"System.Design.dll",
	"System.DirectoryServices.dll",
	"System.Drawing.dll",
	"System.EnterpriseServices.dll",
	"System.Management.dll",
	"System.Messaging.dll",
	"System.Runtime.Remoting.dll",
	"System.Runtime.Serialization.Formatters.Soap.dll",
	"System.Security.dll",
	"System.ServiceProcess.dll",
	"System.Web.dll",
	"System.Web.RegularExpressions.dll",
	"System.Web.Services.dll",
	"System.Windows.Forms.dll",
	"System.Xml.dll"
};



	// インスタンシエイトした外部dllを返す
	public static ArrayList ReferencedLibs {
		// The backing field is never assigned in this class, so this returns null until other code
		// sets it.
		get { return referencedLibs;}
	}






/// <summary>
/// The private constructor blocks instances; every member is static or const.
/// </summary>
private ChokottoCSUtils(){}

/// <summary>
/// Returns the whole file as one string, or an empty string when the file does not exist; other I/O
/// failures, such as a missing directory, still reach the caller.
/// </summary>
public static String ReadAllStringFromFile(String argFileName){
	System.IO.StreamReader sr = null;
	String ret = "";
	try {
		sr = new System.IO.StreamReader(argFileName);
		ret = sr.ReadToEnd();
		if(ret == null || ret.Length == 0) ret = "";
	} catch (System.IO.FileNotFoundException) {
		ret = "";
	} finally {
		if(sr != null) sr.Close();
	}
	return ret;
}

/// <summary>
/// A null or empty file name does nothing; a null or empty value deletes the file instead of
/// writing it, so a later ReadAllStringFromFile returns "" in both cases.
/// </summary>
public static void WriteAllStringToFile(String argFileName, String argValue){
	System.IO.FileStream fstrm = null;
	System.IO.StreamWriter writer = null;
	try {
		if (argFileName != null && argFileName.Length > 0)
			if(argValue != null && argValue.Length > 0) {
				fstrm = new System.IO.FileStream(argFileName, System.IO.FileMode.Create);
				writer = new System.IO.StreamWriter(fstrm);
				writer.Write(argValue);
			}
			else {
				System.IO.File.Delete(argFileName);
			}
	} finally {
		// The writer closes first so its buffered text is flushed into the stream before the
		// stream itself is closed.
		if(writer != null) writer.Close();
		if(fstrm  != null) fstrm.Close();
	}
}

	/// <summary>
	/// Joins the startup folder and the name with a backslash, so a startup folder of C:\App and
	/// ConfigFile.dat give C:\App\ConfigFile.dat.
	/// </summary>
	public static String ToFullPathName(String argFileName){
		return System.Windows.Forms.Application.StartupPath + "\\" + argFileName;
	}
}
