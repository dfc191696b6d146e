// Part of the SQL Server Compact stand-in: the SQL that EF migrations run on SQLite, for the
// operations that creating the schema from the model takes (tables with their keys and foreign
// keys, indexes, and the migration history rows).
using System.Collections.Generic;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Migrations.Model;
using System.Data.Entity.Migrations.Sql;
using System.Globalization;
using System.Linq;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// Only table, foreign key, index and migration history operations are turned into SQL here;
    /// any other operation throws, unlike EF's SQL Server Compact generator, which also handles
    /// operations such as adding or dropping columns and tables.
    /// </summary>
    public class SQLiteMigrationSqlGenerator : MigrationSqlGenerator
    {
        public override IEnumerable<MigrationStatement> Generate(IEnumerable<MigrationOperation> migrationOperations, string providerManifestToken)
        {
            var operations = migrationOperations.ToList();
            // SQLite adds no foreign key to an existing table, so each goes into the CREATE TABLE
            // of its dependent table.
            var foreignKeys = operations.OfType<AddForeignKeyOperation>().ToLookup(fk => Name(fk.DependentTable));
            var created = new HashSet<string>();
            var statements = new List<MigrationStatement>();
            foreach (var operation in operations)
            {
                string sql;
                if (operation is CreateTableOperation)
                {
                    var table = (CreateTableOperation)operation;
                    created.Add(Name(table.Name));
                    sql = CreateTable(table, foreignKeys[Name(table.Name)]);
                }
                else if (operation is AddForeignKeyOperation && created.Contains(Name(((AddForeignKeyOperation)operation).DependentTable)))
                    continue;
                else if (operation is CreateIndexOperation)
                {
                    var index = (CreateIndexOperation)operation;
                    // Index names are per database in SQLite, per table in SQL CE.
                    sql = string.Format("CREATE {0}INDEX [{1}_{2}] ON [{1}] ({3})", index.IsUnique ? "UNIQUE " : "",
                        Name(index.Table), index.Name, Columns(index.Columns));
                }
                else if (operation is HistoryOperation)
                {
                    statements.AddRange(((HistoryOperation)operation).CommandTrees.Select(tree => Statement(Insert((DbInsertCommandTree)tree))));
                    continue;
                }
                else
                    throw new NotSupportedException("The SQLite stand-in of SQL Server Compact does not migrate " + operation.GetType().Name + ".");
                statements.Add(Statement(sql));
            }
            return statements;
        }

        private static MigrationStatement Statement(string sql)
        {
            return new MigrationStatement { Sql = sql };
        }

        private static string CreateTable(CreateTableOperation table, IEnumerable<AddForeignKeyOperation> foreignKeys)
        {
            var identity = table.Columns.FirstOrDefault(c => c.IsIdentity);
            var lines = table.Columns.Select(c => c == identity
                ? string.Format("[{0}] integer PRIMARY KEY AUTOINCREMENT NOT NULL", c.Name)
                : string.Format("[{0}] {1}{2}", c.Name, StoreType(c), c.IsNullable == false ? " NOT NULL" : "")).ToList();
            if (identity == null && table.PrimaryKey != null)
                lines.Add("PRIMARY KEY (" + Columns(table.PrimaryKey.Columns) + ")");
            lines.AddRange(foreignKeys.Select(fk => string.Format("FOREIGN KEY ({0}) REFERENCES [{1}] ({2}){3}",
                Columns(fk.DependentColumns), Name(fk.PrincipalTable), Columns(fk.PrincipalColumns), fk.CascadeDelete ? " ON DELETE CASCADE" : "")));
            return string.Format("CREATE TABLE [{0}] ({1})", Name(table.Name), string.Join(", ", lines));
        }

        /// <summary>
        /// The type names that System.Data.SQLite reads back as the column's CLR type.
        /// </summary>
        private static string StoreType(ColumnModel column)
        {
            switch (column.Type)
            {
                case PrimitiveTypeKind.Boolean: return "bit";
                case PrimitiveTypeKind.Byte: return "tinyint";
                case PrimitiveTypeKind.Int16: return "smallint";
                case PrimitiveTypeKind.Int32: return "int";
                case PrimitiveTypeKind.Int64: return "bigint";
                case PrimitiveTypeKind.Single: return "real";
                case PrimitiveTypeKind.Double: return "float";
                case PrimitiveTypeKind.Decimal: return "decimal";
                case PrimitiveTypeKind.DateTime: return "datetime";
                case PrimitiveTypeKind.Guid: return "uniqueidentifier";
                case PrimitiveTypeKind.Binary: return "blob";
                default: return "nvarchar";
            }
        }

        private static string Insert(DbInsertCommandTree tree)
        {
            var clauses = tree.SetClauses.Cast<DbSetClause>().ToList();
            return string.Format("INSERT INTO [{0}] ({1}) VALUES ({2})",
                ((DbScanExpression)tree.Target.Expression).Target.Table,
                Columns(clauses.Select(c => ((DbPropertyExpression)c.Property).Property.Name)),
                string.Join(", ", clauses.Select(c => Literal(((DbConstantExpression)c.Value).Value))));
        }

        private static string Literal(object value)
        {
            var bytes = value as byte[];
            if (bytes != null)
                return "X'" + string.Concat(bytes.Select(b => b.ToString("X2"))) + "'";
            return "'" + Convert.ToString(value, CultureInfo.InvariantCulture).Replace("'", "''") + "'";
        }

        private static string Columns(IEnumerable<string> columns)
        {
            return string.Join(", ", columns.Select(c => "[" + c + "]"));
        }

        /// <summary>
        /// "dbo.WpsEntities" is "WpsEntities": SQLite has no schemas.
        /// </summary>
        private static string Name(string name)
        {
            return name.Substring(name.LastIndexOf('.') + 1);
        }
    }
}
