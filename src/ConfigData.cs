/*
 * Holds the settings (code template, immediate flag, using directives text and referenced library
 * names) and is marked Serializable so .NET serialization can store and restore all four fields
 * together.
 */
using System;

[Serializable()]
public class ConfigData {

	private String _codeTemplate;
	private bool _isImmed = false;
	private String _nameSpaces;
	private String[] _referenceLibs;


	public String CodeTemplate {
		get { return _codeTemplate; }
		set { _codeTemplate = value; }
	}

	public bool IsImmed {
		get { return _isImmed; }
		set { _isImmed = value; }
	}

	public String NameSpaces {
		get { return _nameSpaces; }
		set { _nameSpaces = value; }
	}

	/// <summary>
	/// The getter hands out the stored array itself, so changing its elements changes these
	/// settings.
	/// </summary>
	public String[] ReferenceLibs {
		get { return _referenceLibs; }
		set { _referenceLibs = value; }
	}

}
