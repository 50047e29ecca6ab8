using System;
using System.Collections.Generic;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using System.Data;
#region Newwins
using Image = System.Drawing.Image;
using TLabel = System.Windows.Controls.Label;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Windows.Threading;
using System.Windows.Input;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using DallaRa;
using System.Runtime.CompilerServices;
using CityDB;
#endregion
namespace Horoscope
{
    /// <summary>
    /// Interaction logic for BirthDetails.xaml
    /// </summary>
    public sealed partial class BirthDetails : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
    {
        private static string GetColumnName(DataColumn c)
        {
            return c.ColumnName;
        }

        private static string FormatKeyValueAssignment(KeyValuePair<string, string> fieldData)
        {
            return string.IsNullOrEmpty(fieldData.Value) ?
                fieldData.Key + " = NULL" :
                fieldData.Key + " = '" + fieldData.Value.Replace("'", "''") + "'";
        }

        private static string FormatKeyNull(KeyValuePair<string, string> fieldData)
        {
            return fieldData.Key + " = NULL";
        }

        private static string GetColumnTitle(DataColumn c)
        {
            return c.ColumnName;
        }

        private static string FormatKeyValuePair(KeyValuePair<string, string> fieldData)
        {
            return string.IsNullOrEmpty(fieldData.Value) ?
                fieldData.Key + " = NULL" :
                fieldData.Key + " = '" + fieldData.Value.Replace("'", "''") + "'";
        }
    }
}
