/*
 * Gives helpers for loose value conversion, TripleDES decryption and SQL Server access. Each
 * ObjectTo method catches any conversion exception and returns its type's default, so a failed
 * conversion cannot be told from a real 0, false or DateTime.MinValue. DT_DataTable likewise hides
 * query errors behind an empty table, while SQL_ExecuteNonQuery and Decrypt let exceptions reach
 * the caller.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Text;

namespace BelviliaLib
{
    public class BelviliaFunction
    {
        public BelviliaFunction(bool bInit)
        {
        }

        public bool CheckLength(string sText)
        {
            return sText != null && sText.Length > 0;
        }

        #region Chuyển kiểu: giá trị rỗng khi không chuyển được
        public string ObjectToString(object obj)
        {
            return obj == null || obj == DBNull.Value ? "" : obj.ToString();
        }

        public int ObjectToInt(object obj)
        {
            // Convert.ToInt32 gives 0 for null and rounds 12.5 to 12 and 13.5 to 14; it throws on
            // DBNull or "abc", and both of those end here as 0.
            try { return Convert.ToInt32(obj); }
            catch { return 0; }
        }

        public bool ObjectToBool(object obj)
        {
            try { return Convert.ToBoolean(obj); }
            catch { return false; }
        }

        public DateTime ObjectToDateTime(object obj)
        {
            try { return Convert.ToDateTime(obj); }
            catch { return DateTime.MinValue; }
        }

        public double ObjectToDouble(object obj)
        {
            try { return Convert.ToDouble(obj); }
            catch { return 0; }
        }

        public decimal ObjectToDecimal(object obj)
        {
            try { return Convert.ToDecimal(obj); }
            catch { return 0; }
        }
        #endregion

        //Giải mã TripleDES (khóa = MD5 của sKey, ECB, PKCS7), chuỗi vào base64
        public string Decrypt(string sText, string sKey)
        {
            using (MD5 md5 = MD5.Create())
            using (TripleDES des = TripleDES.Create())
            {
                // MD5 yields 16 bytes, which TripleDES takes as a two-key key.
                des.Key = md5.ComputeHash(Encoding.UTF8.GetBytes(sKey));
                des.Mode = CipherMode.ECB;
                des.Padding = PaddingMode.PKCS7;
                byte[] data = Convert.FromBase64String(sText);
                // A wrong key usually fails the PKCS7 padding check and throws a
                // CryptographicException, which is not caught here; text that is not valid base64
                // throws a FormatException one line earlier.
                return Encoding.UTF8.GetString(des.CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
            }
        }

        //Dữ liệu của câu truy vấn; bảng rỗng khi truy vấn lỗi
        public DataTable DT_DataTable(string sSql, string sConnect)
        {
            try
            {
                DataTable dt = new DataTable();
                new SqlDataAdapter(sSql, sConnect).Fill(dt);
                return dt;
            }
            catch
            {
                return new DataTable();
            }
        }

        public int SQL_ExecuteNonQuery(string sSql, string sConnect)
        {
            using (SqlConnection sqlcon = new SqlConnection(sConnect))
            {
                sqlcon.Open();
                return new SqlCommand(sSql, sqlcon).ExecuteNonQuery();
            }
        }
    }
}
