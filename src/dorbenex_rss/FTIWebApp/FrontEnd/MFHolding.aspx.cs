/*
 * Serves mutual-fund holding rows as delimited plain text on the first, non-postback request.
 * MFHolding reads connection values, a group and client id and optional separators from the query
 * string, runs stp_MFHoldingsView, copies the colSeq columns into dtNew in that order, and passes
 * the table to ProcessDataTable, whose output is written to the response. Errors are logged, not
 * shown, so a failing request yields an empty body.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
public class FrontEnd_MFHolding : FT.BasePageUI
{
    private int nLoginStatusCode = -1;
    string DBIP = "";
    string DBName = "";
    string DBUID = "";
    string DBPWD = "";
    string GroupId = "";
    string ClientId = "";
    string colsep = "~";
    string rowsep = "\r\n";
    private string strRes = string.Empty;
    DataTable dtNew = new DataTable();
    /// <summary>
    /// Pipe-separated names fixing which result columns are kept and their output order; each must
    /// exist in the procedure's first result table or the copy throws.
    /// </summary>
    private string colSeq = "sBranch|sClientID|sISIN|sCompanyName|sSchemename|nHoldingQuantity|nMarketPrice|nCollateralPrice|nHairCutPercent|nInvestedValue|nMarketValue|nCollateralValue";
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            MFHolding();
        }
    }

    public bool MFHolding()
    {
        // The export runs only when no "param" key is present; otherwise nothing is written.
        if (Request.QueryString["param"] == null)
        {
            try
            {
                if (Request.QueryString["DBIP"] != null)
                {
                    DBIP = Request.QueryString["DBIP"].Trim();
                }
                if (Request.QueryString["DBName"] != null)
                {
                    DBName = Request.QueryString["DBName"].Trim();
                }
                if (Request.QueryString["DBUID"] != null)
                {
                    DBUID = Request.QueryString["DBUID"].Trim();
                }
                if (Request.QueryString["DBPWD"] != null)
                {
                    DBPWD = Request.QueryString["DBPWD"].Trim();
                }
                if (Request.QueryString["GroupId"] != null)
                {
                    GroupId = Request.QueryString["GroupId"].Trim();
                }
                if (Request.QueryString["ClientId"] != null)
                {
                    ClientId = Request.QueryString["ClientId"].Trim();
                }
                // Separators are taken untrimmed, so whitespace in them is kept.
                if (Request.QueryString["colsep"] != null)
                {
                    colsep = Request.QueryString["colsep"];
                }
                if (Request.QueryString["rowsep"] != null)
                {
                    rowsep = Request.QueryString["rowsep"];
                }
                string[] colName;
                colName = colSeq.Trim().Split('|');
                if (colName.Length > 1)
                {
                    for (int k = 0; k < colName.Length; k++)
                    {
                        dtNew.Columns.Add(colName[k].Trim());
                    }
                }

                string connection = new System.Data.Common.DbConnectionStringBuilder { { "Server", DBIP }, { "DataBase", DBName }, { "Uid", DBUID }, { "Pwd", DBPWD } }.ConnectionString;

                Database sqlconnectionInstance;

                sqlconnectionInstance = DatabaseFactory.CreateDatabase(connection, true);

                // GroupId and ClientId are passed positionally as the procedure's parameters; only
                // Tables[0] is read.
                DataSet dsHolding = sqlconnectionInstance.ExecuteDataSet("stp_MFHoldingsView", GroupId, ClientId);

                if (dsHolding != null && dsHolding.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < dsHolding.Tables[0].Rows.Count; i++)
                    {
                        DataRow dr = dtNew.NewRow();
                        // dtNew starts empty, so the row added on pass i is dtNew.Rows[i]; a
                        // second call on the same page instance would fail when the columns are
                        // added again.
                        dtNew.Rows.Add(dr);
                        for (int j = 0; j < colName.Length; j++)
                        {
                            dtNew.Rows[i][colName[j].Trim()] = dsHolding.Tables[0].Rows[i][colName[j].Trim()];
                        }
                    }

                    strRes = ProcessDataTable(dtNew, colsep, rowsep);
                    Response.Write(strRes);
                    return true;
                }
                else
                {
                    strRes = "No record found";
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a missing column name, is logged and nothing is written.
                FT.LogWriter.WriteLog("MFHolding.aspx", "Page_Load", ex.ToString(), "FE");
            }
        }

        return true;
    }

    private static string strProduct = string.Empty;
    /// <summary>
    /// Puts colsep after every cell, the last one included, and rowsep only between rows: rows a,b
    /// and c,d with "~" and "\r\n" give "a~b~\r\nc~d~".
    /// </summary>
    public static string ProcessDataTable(DataTable dt, string colsep, string rowsep)
    {
        string output = string.Empty;
        try
        {
            int _columns = dt.Columns.Count;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Once a row with columns is appended sb is non-empty, so rowsep precedes each
                // later row and never ends the text.
                if (sb.Length != 0)
                {
                    sb.Append(rowsep);
                }
                for (int j = 0; j < _columns; j++)
                {
                    sb.Append(dt.Rows[i][j].ToString()).Append(colsep);
                }
            }
            output = sb.ToString(0, sb.Length);
        }
        catch (Exception)
        {
        }

        // An exception leaves output empty, since it is assigned only after the loop finishes.
        return output;
    }
}
