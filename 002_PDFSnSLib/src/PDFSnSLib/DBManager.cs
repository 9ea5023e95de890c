/*
 * Keeps a cache of CRLs in a local SQLite file, one row per key holding the CRL's raw bytes. The
 * constructor creates the file and its CRLCache table when the path does not exist yet. After
 * that, each method opens its own connection, runs one parameterised statement and closes the
 * connection again. A static lock serializes every call across all instances in the process.
 * SQLite errors are logged at debug level and turned into a null or false result instead of being
 * thrown, and stored bytes come back parsed with BouncyCastle's X509CrlParser.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data.SQLite;
using NLog;
using Org.BouncyCastle.X509;

namespace PDFSnSLib
{
    /// <summary>
    /// Maintaining CRL Cache in the Local Db
    /// </summary>
    internal class DBManager
    {
        /// <summary>
        /// Static, so one lock guards the database for every DBManager instance, not just this one;
        /// two instances pointing at different files still wait on each other.
        /// </summary>
        private static readonly object _padlock = new object();

        private string _dbPath;
        private Logger _logger;

        public DBManager(string dbPath, Logger logger)
        {
            _dbPath = dbPath;
            _logger = logger;
            // CreateDB runs only when the file is absent; an existing file is used as it is, and
            // the other methods rely on the CRLCache table being in it.
            if (!File.Exists(_dbPath))
                CreateDB();
        }

        /// <summary>
        /// Create Database File and CRL Cache Table
        /// </summary>
        public bool CreateDB()
        {
            lock (_padlock)
            {
                using (SQLiteConnection sQLiteConnection = new SQLiteConnection("Data Source =" + _dbPath))
                {
                    try
                    {
                        // Creates an empty database file at the path before the connection opens
                        // it and the table is added.
                        SQLiteConnection.CreateFile(_dbPath);
                        sQLiteConnection.Open();
                        SQLiteCommand sQLiteCommand = new SQLiteCommand(sQLiteConnection);
                        // CacheKey is UNIQUE, so there is at most one row per key; this is what
                        // makes a second insert for the same key fail in SaveCRLInDB.
                        sQLiteCommand.CommandText = "CREATE TABLE CRLCache (CacheKey text NOT NULL UNIQUE,CacheValue  blob NOT NULL)";
                        sQLiteCommand.ExecuteNonQuery();

                    }
                    catch (SQLiteException exception)
                    {
                        _logger.Debug("Error occurred while creating CACHE File", exception);
                    } 
                }
             }
            return true;
        }


        /// <summary>
        /// get the CRL for the given URL
        /// </summary>
        public X509Crl GetCRLFromDB(string cacheKey)
        {
            X509Crl crl = null;
            lock (_padlock)
            {
                using (SQLiteConnection sQLiteConnection = new SQLiteConnection("Data Source =" + _dbPath))
                {
                    try
                    {
                        sQLiteConnection.Open();
                        SQLiteCommand sqliteCommand = new SQLiteCommand(sQLiteConnection);
                        sqliteCommand.CommandType = System.Data.CommandType.Text;
                        sqliteCommand.CommandText = "Select CacheValue from CRLCache where CacheKey = @CacheKey";
                        sqliteCommand.Parameters.AddWithValue("@CacheKey", cacheKey);
                        SQLiteDataReader sQLiteDataReader = sqliteCommand.ExecuteReader();
                        // Read returns false when no row matches, which leaves crl null; since
                        // keys are unique, the first row is the only one.
                        if(sQLiteDataReader.Read())
                        {
                            // Column 0 is CacheValue as selected above; the blob comes back as a
                            // byte array and is handed to the CRL parser.
                            byte[] crl_byte_array = (byte[])sQLiteDataReader.GetValue(0);
                            crl = new X509CrlParser().ReadCrl(crl_byte_array);
                        }
                    }
                    catch (SQLiteException exception)
                    {
                        _logger.Debug("Error occurred while getting CRL from CACHE", exception);
                    }
                }
             }
            return crl;
        }


        /// <summary>
        ///  Save the CRL in the DB
        /// </summary>
        public bool SaveCRLInDB(string cacheKey, byte[] cacheValue)
        {
            lock (_padlock)
            {
                using (SQLiteConnection sQLiteConnection = new SQLiteConnection("Data Source =" + _dbPath))
                {
                    try
                    {
                        //insert data into the DB
                        sQLiteConnection.Open();
                        SQLiteCommand sqliteCommand = new SQLiteCommand(sQLiteConnection);
                        sqliteCommand.CommandType = System.Data.CommandType.Text;
                        // This is a plain insert: if the key already exists, the UNIQUE constraint
                        // makes ExecuteNonQuery throw, the catch below returns false and the old
                        // row stays, so replacing an entry needs DeleteCRLFromDB first.
                        sqliteCommand.CommandText = "Insert into CRLCache(CacheKey,CacheValue) values (@CacheKey,@CacheValue)";

                        SQLiteParameter SQLiteParameter_1 = new SQLiteParameter("@CacheKey", System.Data.DbType.String);
                        SQLiteParameter_1.Value = cacheKey;

                        // Typed as Binary so the bytes are stored as a blob, which GetCRLFromDB
                        // reads back as a byte array.
                        SQLiteParameter SQLiteParameter_2 = new SQLiteParameter("@CacheValue", System.Data.DbType.Binary);
                        SQLiteParameter_2.Value = cacheValue;

                        sqliteCommand.Parameters.AddRange(new SQLiteParameter[] { SQLiteParameter_1, SQLiteParameter_2 });
                        sqliteCommand.ExecuteNonQuery();

                        return true;
                    }
                    catch (SQLiteException exception)
                    {
                        _logger.Debug("Error occurred while saving CRL in CACHE", exception);
                        return false;
                    }
                }
             }

        }


        /// <summary>
        /// delete the CRL for the given URL
        /// </summary>
        public bool DeleteCRLFromDB(string cacheKey)
        {
            lock (_padlock)
            {
                using (SQLiteConnection sQLiteConnection = new SQLiteConnection("Data Source =" + _dbPath))
                {
                    try
                    {
                        sQLiteConnection.Open();
                        SQLiteCommand sQLiteCommand = new SQLiteCommand(sQLiteConnection);
                        sQLiteCommand.CommandType = System.Data.CommandType.Text;
                        sQLiteCommand.CommandText = "Delete from CRLCache where CacheKey = @CacheKey";
                        sQLiteCommand.Parameters.AddWithValue("@CacheKey", cacheKey);
                        // Deleting a key that is not present affects no rows and still returns
                        // true.
                        sQLiteCommand.ExecuteNonQuery();
                        return true;
                    }
                    catch (SQLiteException exception)
                    {
                        _logger.Debug("Error occurred while deleting CRL from CACHE", exception);
                        return false;
                    }
                }
             }
        }
    }
}
