/*
 * Copies each DataRow of a DataTable into a new T by matching column names to public property
 * names and converting values to the property type. It also stamps every object with the table's
 * name through a required TableName property.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace AppHelper
{
    public class DataTableHelper
    {
        public static List<T> ConvertDataTableToList<T>(DataTable dataTable) where T : new()
        {
            var dataList = new List<T>();

            // 检查 TableName 属性是否存在
            var tableNameProperty = typeof(T).GetProperty("TableName");
            // The TableName check runs before any row, so a type lacking it throws even for an
            // empty table. Writability is checked only per row, so an empty table with a read-only
            // TableName returns an empty list.
            if (tableNameProperty == null)
                throw new InvalidOperationException($"Target type {typeof(T).Name} does not have a public 'TableName' property.");

            foreach (DataRow row in dataTable.Rows)
            {
                // 创建新对象
                var obj = new T();

                // 复制列值到同名属性
                foreach (DataColumn column in dataTable.Columns)
                {
                    var property = typeof(T).GetProperty(column.ColumnName);
                    var value = row[column];
                    // Columns with no matching property, read-only properties and DBNull cells are
                    // skipped, leaving the property at its default.
                    if (property == null || !property.CanWrite || value == DBNull.Value)
                        continue;

                    // Nullable properties convert to their underlying type: a long 5 bound for an
                    // int? property goes through Convert.ChangeType to Int32. Values already of
                    // the right type are set unchanged, and values that cannot convert throw.
                    var targetType = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                    property.SetValue(obj, targetType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, targetType));
                }

                // 设置 TableName 属性
                if (tableNameProperty.CanWrite)
                {
                    tableNameProperty.SetValue(obj, dataTable.TableName);
                }
                else
                {
                    throw new InvalidOperationException($"The 'TableName' property in {typeof(T).Name} is read-only.");
                }

                dataList.Add(obj);
            }

            return dataList;
        }
    }
}
