/*
 * Builds a fixed-size about dialog entirely in its constructor: it loads the embedded icon
 * resource, uses it as the window icon and as a 32x32 picture, and stacks labels for the app name
 * and version, the author and the icon creator, plus a mail button and an OK button. Each control
 * is positioned from the edges of the one placed before it, so the order of creation matters. One
 * click handler serves both buttons and tells them apart by sender.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Diagnostics;

public class VersionForm : Form {
	// 表示用イメージ
	private PictureBox _pb;
	// アプリ名
	private Label _lblApp;
	// Author名
	private Label _lblMaker;
	// アイコン製作者名
	private Label _lblIcon;
	// Mailボタン
	private Button _btnMail;
	// OKボタン
	private Button _btnOK ;



	// コンストラクタ
	public VersionForm() {

		Assembly myasm = System.Reflection.Assembly.GetExecutingAssembly();

		// This returns null when no embedded resource has exactly this name, and the Icon
		// constructor then fails, so the dialog cannot be built.
		System.IO.Stream strm =  myasm.GetManifestResourceStream( ChokottoCSUtils.THIS_APP_ICON_NAME );
		Icon ic = new Icon(strm);

		Text = "Hello";
		Icon =  ic;
		FormBorderStyle = FormBorderStyle.FixedSingle;
		MaximizeBox 	= false;
		MinimizeBox 	= false;
		// The centring below uses this outer width of 320, borders included.
		Size 		= new Size( 320, 125 );
		String ver = String.Format( "say hello ! from {0}  {1}", ChokottoCSUtils.THIS_APP_NAME, ChokottoCSUtils.APP_VERSION );

		// アプリ名を表示するラベルを指定
		_lblApp = new Label();
		// アプリケーション名を表示
		_lblApp.Text = ver;
		// ラベルのサイズ指定
		_lblApp.Size = new Size(_lblApp.PreferredWidth, _lblApp.PreferredHeight);
		// ラベルの表示位置指定
		_lblApp.Location = new Point((Width / 2) - (_lblApp.Width / 2), 5);
		// The label was centred above as half the form width minus half its own width; a 200-pixel
		// label gets x = 160 - 100 = 60.
		Controls.Add(_lblApp);

		Bitmap bm = ic.ToBitmap();

		// 表示用イメージを格納
		_pb = new PictureBox();
		// PictureBoxのサイズ指定
		_pb.Size = new Size(32, 32);
		// PictureBoxの表示位置指定
		_pb.Location = new Point(10, _lblApp.Bottom);
		// A white background shows behind any transparent parts of the icon image.
		_pb.BackColor = Color.White;
		// イメージを格納
		_pb.Image = bm;
		Controls.Add(_pb);

		// Authorを表示するラベルを指定
		_lblMaker = new Label();
		// ラベルの表示位置指定
		_lblMaker.Location = new Point(_pb.Right + 10, _pb.Top + 3);
		// Author名を表示
		_lblMaker.Text = String.Format( "by {0}    ", ChokottoCSUtils.MY_NAME );
		// ラベルのサイズ指定
		_lblMaker.Size = new Size(_lblMaker.PreferredWidth, _lblMaker.PreferredHeight);
		Controls.Add(_lblMaker);

		_btnMail = new Button();
		// ボタンの表示位置指定
		_btnMail.Location = new Point(_lblMaker.Right + 5, _lblMaker.Top);
		// The width is fixed at 130 while the button keeps its default height.
		_btnMail.Size	= new Size(130, _btnMail.Height);
		// メールアドレス名を表示
		_btnMail.Text = ChokottoCSUtils.MY_MAIL_ADDR;
		_btnMail.FlatStyle = FlatStyle.Flat;
		_btnMail.Click += new System.EventHandler(this.ButtonClick);
		Controls.Add(_btnMail);


		// アイコン製作者を表示するラベルを指定
		_lblIcon = new Label();
		// ラベルの表示位置指定
		_lblIcon.Location = new Point(_lblMaker.Left, _btnMail.Bottom + 3);
		// アイコン製作者名を表示
		_lblIcon.Text = String.Format( "Icon by {0}", ChokottoCSUtils.ICON_CREATOR );
		// ラベルのサイズ指定
		_lblIcon.Size = new Size(_lblIcon.PreferredWidth, _lblIcon.PreferredHeight + 3);
		// This label sits under the mail button and lines up with the author label's left edge.
		Controls.Add(_lblIcon);


		// OKボタンを指定
		this._btnOK = new Button();
		// ボタン名称を指定
		_btnOK.Text = "OK";
		_btnOK.FlatStyle = FlatStyle.Flat;
		// Tabindexを指定
		_btnOK.TabIndex = 0;
		// ボタンの表示位置指定
		_btnOK.Location = new Point( (Width / 2) - (_btnOK.Width / 2), _lblIcon.Bottom + 5);
		_btnOK.Click += new EventHandler(ButtonClick);
		// Enter now triggers the OK button, which closes the dialog.
		AcceptButton = _btnOK;
		Controls.Add(_btnOK);


	}


	//ボタン操作のイベントハンドラ
	public void ButtonClick(Object sender, EventArgs e) {
		// The sender is compared by reference with the two button fields, and any other sender is
		// ignored.
		if( sender == _btnMail ) {
			// A mailto link is opened with the system's default mail handler.
			Process.Start( String.Format( "mailto:{0}", ChokottoCSUtils.MY_MAIL_ADDR ) );
		} else if(sender == _btnOK) {
			Close();
		}
	}


}
