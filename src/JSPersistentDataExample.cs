/*
 * On start, checks for a stored JSDataExample under the keys "JS_TEST" and "Test1" and logs its
 * fields if found. Otherwise it writes a new one holding "Pi" and 3.14, so the next run finds and
 * logs it.
 */
using System;
using FPSControl.Data;
using UnityEngine;

[Serializable]
public class JSDataExample
{
	public string MyString;

	public float MyFloat;
}

[Serializable]
public class JSPersistentDataExample : MonoBehaviour
{
	public virtual void Start()
	{
		string _mClass = "JS_TEST";
		string _mData = "Test1";
		JSDataExample jsdataExample = null;
		if (PersistentData.Exists<JSDataExample>(_mClass, _mData))
		{
			Debug.Log("Found Persistent Data for " + _mClass + "." + _mData);
			jsdataExample = PersistentData.Read<JSDataExample>(_mClass, _mData);
			Debug.Log(_mClass + "." + _mData + ".MyString: " + jsdataExample.MyString);
			Debug.Log(_mClass + "." + _mData + ".MyFloat: " + jsdataExample.MyFloat);
		}
		else
		{
			jsdataExample = new JSDataExample();
			jsdataExample.MyString = "Pi";
			jsdataExample.MyFloat = 3.14f;
			PersistentData.Write<JSDataExample>(_mClass, _mData, jsdataExample, true);
		}
	}
}
