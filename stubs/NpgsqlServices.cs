// Stand-in for an Entity Framework 6 provider for PostgreSQL, which no registry here serves. It writes
// PostgreSQL text for just the command trees that this site sends; Npgsql runs it.
using System;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.IO;
using System.Linq;
using System.Xml;
using Npgsql;

namespace WebApplication1.Stubs
{
    public class NpgsqlServices : DbProviderServices
    {
        public static readonly NpgsqlServices Instance = new NpgsqlServices();

        /// <summary>
        /// Throws here, unlike the Npgsql provider for Entity Framework 6, which derives a manifest
        /// token from the connection.
        /// </summary>
        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Ignores the token and returns one fixed manifest that knows only int4 and text, whereas
        /// the Npgsql provider builds its manifest from the token and maps many more PostgreSQL
        /// types.
        /// </summary>
        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return new Manifest();
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            NpgsqlCommand command = new NpgsqlCommand();
            foreach (var parameter in commandTree.Parameters)
            {
                command.Parameters.Add(new NpgsqlParameter(parameter.Key, null));
            }
            DbInsertCommandTree insert = commandTree as DbInsertCommandTree;
            DbDeleteCommandTree delete = commandTree as DbDeleteCommandTree;
            if (delete != null)
            {
                command.CommandText = "DELETE FROM " + From(command, delete.Target) + " WHERE " + Sql(command, delete.Predicate);
            }
            else if (insert == null)
            {
                command.CommandText = Sql(command, ((DbQueryCommandTree)commandTree).Query);
            }
            else
            {
                var clauses = insert.SetClauses.Cast<DbSetClause>().ToList();
                command.CommandText = "INSERT INTO " + From(command, insert.Target)
                    + " (" + string.Join(", ", clauses.Select(c => Quote(((DbPropertyExpression)c.Property).Property.Name)))
                    + ") VALUES (" + string.Join(", ", clauses.Select(c => Sql(command, c.Value)))
                    + ") RETURNING " + Columns(command, insert.Returning);
            }
            return CreateCommandDefinition(command);
        }

        private static string Sql(NpgsqlCommand command, DbExpression e)
        {
            if (e is DbProjectExpression project)
                return "SELECT " + Columns(command, project.Projection) + " FROM " + From(command, project.Input);
            if (e is DbFilterExpression filter)
                return "SELECT * FROM " + From(command, filter.Input) + " WHERE " + Sql(command, filter.Predicate);
            if (e is DbPropertyExpression property)
                return Sql(command, property.Instance) + "." + Quote(property.Property.Name);
            if (e is DbVariableReferenceExpression variable)
                return Quote(variable.VariableName);
            if (e is DbParameterReferenceExpression parameter)
                return "@" + parameter.ParameterName;
            if (e is DbComparisonExpression comparison && e.ExpressionKind == DbExpressionKind.Equals)
                return Sql(command, comparison.Left) + " = " + Sql(command, comparison.Right);
            if (e is DbNotExpression not)
                return "NOT (" + Sql(command, not.Argument) + ")";
            if (e is DbIsEmptyExpression isEmpty)
                return "NOT EXISTS (" + Sql(command, isEmpty.Argument) + ")";
            if (e is DbCaseExpression when)
                return "CASE WHEN " + Sql(command, when.When[0]) + " THEN " + Sql(command, when.Then[0]) + " ELSE " + Sql(command, when.Else) + " END";
            if (e is DbNewInstanceExpression collection && collection.Arguments.Count == 1)
                return "SELECT " + Sql(command, collection.Arguments[0]);
            if (e is DbConstantExpression constant)
            {
                string name = "p" + command.Parameters.Count;
                command.Parameters.Add(new NpgsqlParameter(name, constant.Value));
                return "@" + name;
            }
            // Any expression kind not matched above throws in this stub, while the Npgsql provider
            // translates far more kinds into SQL.
            throw new NotSupportedException(e.ExpressionKind.ToString());
        }

        private static string From(NpgsqlCommand command, DbExpressionBinding binding)
        {
            DbScanExpression scan = binding.Expression as DbScanExpression;
            return (scan != null ? Quote(scan.Target.Name) : "(" + Sql(command, binding.Expression) + ")") + " AS " + Quote(binding.VariableName);
        }

        private static string Columns(NpgsqlCommand command, DbExpression row)
        {
            var arguments = ((DbNewInstanceExpression)row).Arguments;
            var properties = ((RowType)row.ResultType.EdmType).Properties;
            return string.Join(", ", arguments.Select((a, i) => Sql(command, a) + " AS " + Quote(properties[i].Name)));
        }

        private static string Quote(string name)
        {
            return "\"" + name + "\"";
        }

        private class Manifest : DbXmlEnabledProviderManifest
        {
            private const string Types = "<ProviderManifest Namespace='Npgsql' xmlns='http://schemas.microsoft.com/ado/2006/04/edm/providermanifest'><Types>"
                + "<Type Name='int4' PrimitiveTypeKind='Int32' />"
                + "<Type Name='text' PrimitiveTypeKind='String'><FacetDescriptions><MaxLength DefaultValue='1073741823' Constant='true' />"
                + "<Unicode DefaultValue='true' Constant='true' /><FixedLength DefaultValue='false' Constant='true' /></FacetDescriptions></Type>"
                + "</Types></ProviderManifest>";

            public Manifest() : base(XmlReader.Create(new StringReader(Types)))
            {
            }

            public override TypeUsage GetEdmType(TypeUsage storeType)
            {
                PrimitiveType type = PrimitiveType.GetEdmPrimitiveType(((PrimitiveType)storeType.EdmType).PrimitiveTypeKind);
                return type.PrimitiveTypeKind == PrimitiveTypeKind.String ? TypeUsage.CreateStringTypeUsage(type, true, false) : TypeUsage.CreateDefaultTypeUsage(type);
            }

            /// <summary>
            /// Throws, unlike the Npgsql manifest, which maps EDM types to PostgreSQL store types.
            /// </summary>
            public override TypeUsage GetStoreType(TypeUsage edmType)
            {
                throw new NotSupportedException();
            }

            protected override XmlReader GetDbInformation(string informationType)
            {
                throw new NotSupportedException();
            }
        }
    }
}
