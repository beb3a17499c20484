/*
 * Pairs a display label with a separate string value: a list control shows ToString, which returns
 * the label, while GetValue and SetValue carry the value, which stays null after the one-argument
 * constructor.
 */
using System;
using System.Windows.Forms;

public class ComboBoxItemData {
	private String _label;
	private String _value;

	// 第一引数にラベル名称のみ登録する場合
	public ComboBoxItemData(String argLbl){
		_label = argLbl;
	}

	// 文字列ラベル登録と文字列内容を指定する場合
	public ComboBoxItemData(String argLbl, String argVal) : this(argLbl){
		_value = argVal;
	}

	//	値を返却するメソッド
	public String GetValue(){
		return _value;
	}

	//	値を設定するメソッド
	public void SetValue( String argVal ){
		_value = argVal;
	}


	// toString()メソッドを上書きし、表示するラベル名を返却する
	public override String ToString(){
		return _label;
	}

}
