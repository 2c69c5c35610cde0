/*
 * Reads and updates character rows in a local SQLite database. Each read method first makes sure
 * the database file exists in the persistent data folder, copying it from the app package with WWW
 * if it is absent. It then opens a connection, runs one query and maps columns by position: 0 id,
 * 1 name, 2 cost, 3 active flag, 4 special power, 5 leaderboard name. Each call opens and closes
 * its own connection. characterDictionary is replaced on every list call and holds whichever list
 * was read last.
 */
using UnityEngine;
using System.Collections.Generic;
using Mono.Data.Sqlite; 
using System.Data;
using System;
[Serializable]
public class SQLQuery : MonoBehaviour {
	Dictionary<string,Character>characterDictionary;

	// Use this for initialization
	void Start () {
	
	}
	
	//This method is used to call character detail from character name
	public Character returnCharacterDetail(string characterName)
	{
		Character character = null;
		
		string filePath = Application.persistentDataPath + "/PoleJumperDB.s3db";
		
		// The jar:file URL reads the copy packed inside the Android package. The loop blocks this
		// thread until the whole file has arrived, and only then is it written out.
		if(!System.IO.File.Exists(filePath))
		{
			WWW loadDB = new WWW("jar:file://" + Application.dataPath + "!/assets/PoleJumperDB.s3db");
			while(!loadDB.isDone) {}
			System.IO.File.WriteAllBytes(filePath, loadDB.bytes);
		}
		String conn = "URI=file:" + filePath; 
		IDbConnection dbconn; 
		dbconn = new SqliteConnection(conn); 
		dbconn.Open(); 
		IDbCommand dbcmd = dbconn.CreateCommand(); 
		
		string sqlStmt = "SELECT * FROM CharacterSpecification WHERE charName = @charName"; 
		dbcmd.CommandText = sqlStmt; 
		IDbDataParameter nameParam = dbcmd.CreateParameter();
		nameParam.ParameterName = "@charName";
		// The name is bound as a parameter rather than pasted into the statement. A null name
		// becomes DBNull, and since comparing with NULL is never true, it matches no row.
		nameParam.Value = (object)characterName ?? DBNull.Value;
		dbcmd.Parameters.Add(nameParam);
		IDataReader reader = dbcmd.ExecuteReader(); 
		// If several rows share the name, the last one read wins. If none match, the method
		// returns null.
		while (reader.Read()) 
		{ 
			int id = reader.GetInt32(0); 
			string name = reader.GetString(1); 
			
			int cost = reader.GetInt32(2); 
			string isActive = reader.GetString(3); 
			int specialPower = reader.GetInt32(4);
			
			
			character = new Character (name,cost,isActive,specialPower);
			
			
		} 
		reader.Close(); 
		reader = null; 
		dbcmd.Dispose(); 
		dbcmd = null; 
		dbconn.Close(); 
		dbconn = null; 
		return character;
	}
	
	//This method is used to return the character list
	public Dictionary<string,Character> returnCharacterList()
	{
		// A fresh dictionary is made on each call, so entries from an earlier list never carry
		// over.
		characterDictionary = new Dictionary<string,Character>();
		
		string filePath = Application.persistentDataPath + "/PoleJumperDB.s3db";
		
		if(!System.IO.File.Exists(filePath))
		{
			
			//Android
			WWW loadDB = new WWW("jar:file://" + Application.dataPath + "!/assets/PoleJumperDB.s3db");
			while(!loadDB.isDone) {}
			System.IO.File.WriteAllBytes(filePath, loadDB.bytes);
			
		}
		
		String conn = "URI=file:" + filePath;  //Path to database.
		
		IDbConnection dbconn;
		dbconn = new SqliteConnection(conn);
		dbconn.Open(); //Open connection to the database.
		IDbCommand dbcmd = dbconn.CreateCommand();
		
		string sqlStmt = "SELECT * FROM CharacterSpecification";
		dbcmd.CommandText = sqlStmt;
		// SELECT * relies on the table's column order matching the indexes read below.
		IDataReader reader = dbcmd.ExecuteReader();
		while (reader.Read())
		{
			int id = reader.GetInt32(0);
			string name = reader.GetString(1);
			
			int cost = reader.GetInt32(2);
			string isActive = reader.GetString(3);
			int isSpecialPower = reader.GetInt32(4);
			
			Character character = new Character(name,cost,isActive,isSpecialPower);
			// Dictionary.Add throws on a repeated name, so charName values must be unique in the
			// table.
			characterDictionary.Add(name,character);
			
		}
		
		
		reader.Close();
		reader = null;
		dbcmd.Dispose();
		dbcmd = null;
		dbconn.Close();
		dbconn = null;
		
		return characterDictionary;
	}
	
	public Dictionary<string,Character> returnLeaderBoardCharacterList()
	{
		characterDictionary = new Dictionary<string,Character>();
		
		string filePath = Application.persistentDataPath + "/PoleJumperDB.s3db";
		
		if(!System.IO.File.Exists(filePath))
		{
			
			//Android
			WWW loadDB = new WWW("jar:file://" + Application.dataPath + "!/assets/PoleJumperDB.s3db");
			while(!loadDB.isDone) {}
			System.IO.File.WriteAllBytes(filePath, loadDB.bytes);
			
		}
		
		String conn = "URI=file:" + filePath;  //Path to database.
		
		IDbConnection dbconn;
		dbconn = new SqliteConnection(conn);
		dbconn.Open(); //Open connection to the database.
		IDbCommand dbcmd = dbconn.CreateCommand();
		
		// The IS NOT NULL filter also means column 5 holds a value for GetString on every returned
		// row.
		string sqlStmt = "SELECT * FROM CharacterSpecification where charLeaderBoardName IS NOT NULL";
		dbcmd.CommandText = sqlStmt;
		IDataReader reader = dbcmd.ExecuteReader();
		while (reader.Read())
		{
			int id = reader.GetInt32(0);
			string name = reader.GetString(1);
			
			int cost = reader.GetInt32(2);
			string isActive = reader.GetString(3);
			int isSpecialPower = reader.GetInt32(4);
			string leaderBoardName = reader.GetString(5);
			
			Character character = new Character(name,cost,isActive,isSpecialPower,leaderBoardName);
			characterDictionary.Add(name,character);
			
		}
		
		
		reader.Close();
		reader = null;
		dbcmd.Dispose();
		dbcmd = null;
		dbconn.Close();
		dbconn = null;
		
		return characterDictionary;
	}
	
	//This method is used to update the character list
	public void updateCharacterActiveState (string characterName)
	{
		// Unlike the read methods, this does not copy the database first, so the file must already
		// exist; a read method creates it.
		String conn = "URI=file:" + Application.persistentDataPath + "/PoleJumperDB.s3db";  //Path to database.
		IDbConnection dbconn;
		dbconn = new SqliteConnection(conn);
		dbconn.Open(); //Open connection to the database.
		IDbCommand dbcmd = dbconn.CreateCommand();
		
		//Update Characters
		string sqlStmt  = "Update  "+ "CharacterSpecification" +" Set charActiveStatus='Y' where charName=@charName;";
				   
		dbcmd.CommandText = sqlStmt;
		IDbDataParameter nameParam = dbcmd.CreateParameter();
		nameParam.ParameterName = "@charName";
		nameParam.Value = (object)characterName ?? DBNull.Value;
		dbcmd.Parameters.Add(nameParam);
		
		// ExecuteReader runs the UPDATE. No rows come back, and the reader is closed at once.
		IDataReader reader = dbcmd.ExecuteReader();
		reader.Close();
		reader = null;
		dbcmd.Dispose();
		dbcmd = null;
		dbconn.Close();
		dbconn = null;
	}

}
