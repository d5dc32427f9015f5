// Stand-in for SQL Server, a host program that has no build for these machines. This file is the seam between the
// TDS listener (src/Tds) and the engine that runs the T-SQL on SQLite (src/Engine).
using System;
using System.Collections.Generic;

namespace SqlServer
{
    /// <summary>The SQL Server types that parameters and result columns carry on the wire.</summary>
    public enum SqlType
    {
        Bit, TinyInt, SmallInt, Int, BigInt, Decimal, Money, Float, Real,
        DateTime, SmallDateTime, Date, Time, DateTime2, DateTimeOffset,
        UniqueIdentifier, Char, VarChar, NChar, NVarChar, Text, NText, Binary, VarBinary, Image, Xml
    }

    /// <summary>A result column or a parameter's declared type. Length is in characters or bytes, -1 for max.</summary>
    public class Column
    {
        public string Name;
        public SqlType Type;
        public int Length;
        public byte Precision;
        public byte Scale;
        public bool Nullable = true;
    }

    /// <summary>An RPC or sp_executesql parameter. Name keeps its '@'. Value is null for NULL, else a .NET value
    /// (bool, byte, short, int, long, decimal, double, float, DateTime, DateTimeOffset, TimeSpan, Guid, string,
    /// byte[]).</summary>
    public class Parameter : Column
    {
        public object Value;
        public bool IsOutput;
    }

    public abstract class Result { }

    /// <summary>A result set: COLMETADATA, ROW tokens, then DONE with the row count.</summary>
    public class ResultSet : Result
    {
        public List<Column> Columns = new List<Column>();
        public List<object[]> Rows = new List<object[]>();
    }

    /// <summary>A statement that changed rows: DONE(COUNT) with the count.</summary>
    public class RowCount : Result
    {
        public int Count;
    }

    /// <summary>An ERROR (Class above 10) or INFO token.</summary>
    public class Message : Result
    {
        public int Number;
        public byte Class = 16;
        public byte State = 1;
        public string Text;
        public int Line = 1;
        public bool IsError { get { return Class > 10; } }
    }

    /// <summary>What a batch or a procedure call gave back, in order.</summary>
    public class BatchResult
    {
        public List<Result> Results = new List<Result>();
        /// <summary>A procedure's return status (RETURNSTATUS token); null for a batch.</summary>
        public int? ReturnStatus;
        /// <summary>The OUTPUT parameters' values after the call (RETURNVALUE tokens).</summary>
        public List<Parameter> OutputParameters = new List<Parameter>();
    }

    /// <summary>Thrown for what SQL Server reports as an error; the listener turns it into an ERROR token.</summary>
    public class SqlError : Exception
    {
        public int Number;
        public byte Class;

        public SqlError(int number, string message, byte errorClass = 16) : base(message)
        {
            Number = number;
            Class = errorClass;
        }
    }

    /// <summary>One connection's session. The engine implements it; the listener makes one per login.</summary>
    public interface ISession : IDisposable
    {
        /// <summary>The current database; the listener sends an ENVCHANGE when a batch changes it.</summary>
        string Database { get; }

        /// <summary>A SQL batch, or sp_executesql's statement with its parameters.</summary>
        BatchResult ExecuteBatch(string sql, IList<Parameter> parameters);

        /// <summary>An RPC naming a procedure (a product procedure or a system one).</summary>
        BatchResult ExecuteProcedure(string name, IList<Parameter> parameters);

        /// <summary>The Transaction Manager requests (TransactionScope, SqlTransaction).</summary>
        void BeginTransaction();
        void CommitTransaction();
        void RollbackTransaction();
        bool InTransaction { get; }

        /// <summary>A bulk load (SqlBulkCopy) after "insert bulk": the rows as the client's COLMETADATA names them.</summary>
        void BulkInsert(string table, IList<Column> columns, IList<object[]> rows);

        /// <summary>An attention packet: stop what runs.</summary>
        void Cancel();
    }
}
