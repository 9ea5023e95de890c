/*
 * Caches CRLs in a local SQLite file: raw CRL bytes are stored with a uri and parsed with Bouncy
 * Castle when read back. Every operation takes one static lock shared by all instances and opens
 * its own connection from a fixed prefix plus the file name, so calls within the process run one
 * at a time. SQLite errors are logged at Debug level and show up as a false or null result instead
 * of an exception.
 */
using System;
using System.Data;

using Org.BouncyCastle.X509;

using System.Data.SQLite;

using NLog;

namespace Licensing
{
    internal class CrlDatabase
    {
        /// <summary>
        /// Because the lock is static, two instances on different files still wait for each other.
        /// </summary>
        private static readonly object lockObject = new object();

        private String dbName;

        private Logger m_logger;

        public CrlDatabase(String dbName, Logger logger)
        {
            this.dbName = dbName;
            this.m_logger = logger;

            // The schema is created only when the file is missing, and an existing file is used as
            // it is.
            if (!System.IO.File.Exists(this.dbName))
            {
                bool Stat = CreateDB();
            }
        }

        /// <summary>
        /// Creates the file and runs one setup command. It returns true even when a SQLite error
        /// was caught and logged.
        /// </summary>
        public bool CreateDB()
        {
            lock (lockObject)
            {
                using (var con = new SQLiteConnection(StringLookup.auh("<<<==--") + dbName))
                {
                    try
                    {
                        SQLiteConnection.CreateFile(this.dbName);

                        con.Open();
                        SQLiteCommand sqlcmd = new SQLiteCommand(con);
                        sqlcmd.CommandText = StringLookup.auh("<<<==--");
                        sqlcmd.ExecuteNonQuery();
                    }
                    catch (SQLiteException ex)
                    {
                        this.m_logger.Debug(StringLookup.auh("<<<==--"), ex);
                    }
                }
            }
            return true;
        }

        public X509Crl GetCRLFromDB(string argsparam)
        {
            // Stays null when no row matches or a SQLite error occurs.
            X509Crl crl = null;
            lock (lockObject)
            {
                using (var con = new SQLiteConnection(StringLookup.auh("<<<==--") + this.dbName))
                {
                    try
                    {
                        con.Open();

                        SQLiteCommand command = new SQLiteCommand(con);
                        command.CommandType = CommandType.Text;
                        // The key is spliced into the command text with each single quote doubled,
                        // so O'Brien becomes O''Brien. A null key adds nothing to the text.
                        command.CommandText = StringLookup.auh("<<<==--") + (argsparam == null ? null : argsparam.Replace("'", "''")) + StringLookup.auh("<<<==--");

                        SQLiteDataReader reader = command.ExecuteReader();
                        // Only the first row is used, and its first column must hold the CRL
                        // bytes. A parse failure is not caught here and reaches the caller.
                        if (reader.HasRows && reader.Read())
                        {
                            byte[] m_crlb = (byte[])reader.GetValue(0);
                            X509CrlParser p = new X509CrlParser();
                            crl = p.ReadCrl(m_crlb);

                        }
                    }
                    catch (SQLiteException ex)
                    {
                        this.m_logger.Debug(StringLookup.auh("<<<==--"), ex);
                    }
                }
            }
            return crl;
        }
        public bool SaveCRLInDB(String uri, byte[] crlBytes)
        {
            bool Stat;
            lock (lockObject)
            {
                using (var con = new SQLiteConnection(StringLookup.auh("<<<==--") + this.dbName))
                {
                    try
                    {
                        con.Open();
                        SQLiteCommand command = new SQLiteCommand(con);
                        command.CommandType = CommandType.Text;
                        // Unlike lookup and delete, the insert binds the uri as a string parameter
                        // and the bytes as a binary parameter.
                        command.CommandText = StringLookup.auh("<<<==--");

                        SQLiteParameter para1 = new SQLiteParameter(StringLookup.auh("<<<==--"), DbType.String);
                        para1.Value = uri;

                        SQLiteParameter para2 = new SQLiteParameter(StringLookup.auh("<<<==--"), DbType.Binary);
                        para2.Value = crlBytes;

                        command.Parameters.AddRange(new SQLiteParameter[] { para1, para2 });

                        command.ExecuteNonQuery();
                        Stat = true;



                    }
                    catch (SQLiteException ex)
                    {
                        this.m_logger.Debug(StringLookup.auh("<<<==--"), ex);
                        // Exceptions other than SQLiteException propagate to the caller.
                        Stat = false;

                    }
                }
            }
            return Stat;
        }
        public bool DeleteCRLFromDB(String inpArg)
        {
            bool retVal;
            lock (lockObject)
            {
                using (var con = new SQLiteConnection(StringLookup.auh("<<<==--") + this.dbName))
                {
                    try
                    {
                        con.Open();
                        SQLiteCommand command = new SQLiteCommand(con);
                        command.CommandType = CommandType.Text;
                        // Uses the same quote doubling as the lookup. True means the command ran,
                        // even if no row matched.
                        command.CommandText = StringLookup.auh("<<<==--") + (inpArg == null ? null : inpArg.Replace("'", "''")) + StringLookup.auh("<<<==--");

                        command.ExecuteNonQuery();
                        retVal = true;
                    }
                    catch (SQLiteException ex)
                    {
                        this.m_logger.Debug(StringLookup.auh("<<<==--"), ex);
                        retVal = false;

                    }
                }
            }
            return retVal;
        }

    }
}
