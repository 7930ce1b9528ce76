/*
 * Objects that write and read their state through a BinaryFormatter on an open FileStream.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public interface ISaveLoadTarget
{
	void Save(BinaryFormatter formatter, FileStream fileStream);

	void Load(BinaryFormatter formatter, FileStream fileStream);
}
