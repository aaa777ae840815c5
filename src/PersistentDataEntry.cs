/*
 * Empty serializable base type for saved persistent-data entries.
 */
using System;


[Serializable]
public class PersistentDataEntry {
}
