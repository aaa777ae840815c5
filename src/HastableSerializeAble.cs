/*
 * Keeps typed values under string keys in a Hashtable and converts them to and from a compact text
 * form. getSerialized writes each entry as key, colon and value with a one-letter type marker, and
 * setSerialized parses that text back through set as float, int or bool.
 */
using System;
using System.Collections;
using UnityEngine;


public class HastableSerializeAble {
	public Hashtable data = new Hashtable();

	public void set (string key, System.Object value) {
		if (data.Contains(key)) {
			data.Remove(key);
		}
		data.Add (key, value);
	}

	public System.Object get (string key) {
		if (!data.Contains(key)) {
			return null;
		}

		return getTypeConverted(data[key]);
	}

	public string getSerialized () {
		var keys = data.Keys;
		string ret = string.Empty;
		foreach (string key in keys) {
			// Example: lives=3, speed=1.5f, on=true gives "lives:3i;speed:1.5f;on:tb;", in
			// Hashtable enumeration order. Any other value type writes an empty value, which reads
			// back as null.
			ret += key + ":" + applyTypeMarker(data[key]);
			ret += ";";
		}

		return ret;
	}
	
	public void setSerialized (string str) {
		var pairs = str.Split(';');
		
		var numPairs = pairs.Length;
		string[] rawData;
		for (int i = 0; i < numPairs; i++) {
			rawData = pairs[i].Split(':');
			// The empty piece after the trailing ";" and any piece without exactly one ":" are
			// skipped.
			if (rawData.Length == 2) {
				set(rawData[0], getTypeConverted(rawData[1]));
			}
		}
	}

	private string applyTypeMarker (System.Object value) {
		if (value is float) {
			return value + "f";
		}
		if (value is Int32) {
			return value + "i";
		}
		
		if (value is Boolean) {
			
			return ((bool)value ? "t" : "f") + "b";
		}
		
		return string.Empty;
	}

	private System.Object getTypeConverted (System.Object rawValue) {
		if (!(rawValue is string)) {
			return rawValue;
		}

		var str = (string)rawValue;
		var length = str.Length;
		if (length == 0) {
			return null;
		}
		var type = str[length - 1];
		str = str.Remove(length - 1);

		if (type == 'f') {
			return Single.Parse(str);
		}
		
		if (type == 'i') {
			return Int32.Parse(str);
		}
		
		if (type == 'b') {
			return str == "t";
		}
		
		return null;
	}
}
