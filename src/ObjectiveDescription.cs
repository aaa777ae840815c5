/*
 * Holds an objective's id array, name and description; the constructor leaves both replaced fields
 * unset.
 */
using UnityEngine;
using Metrics;


public class ObjectiveDescription
{
	public string[] id;
	public string description;
	public string name;

	public string nameReplaced;
	public string descriptionReplaced;




	public ObjectiveDescription (string[] id, string name, string description)
	{
		this.id = id;
		this.name = name;
		this.description = description;
	}
}
