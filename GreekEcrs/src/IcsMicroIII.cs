/*
 * Builds text command files for a fiscal printer and hands them over by writing them to the path
 * in Setting.VarosTMAddress. SaleItem turns each Tovar into "plu", "mod" or "dis" lines, Plu and
 * Mod format single lines, and AddPayment adds "to" payment lines chosen by the bill's Payway.
 * PrintReciept builds a whole receipt, and the Restaurant methods build table commands framed by
 * "tbo" and either "tbc" or "to". Each of them then writes the file and polls until it disappears,
 * returning 0 on success or a nonzero code on timeout. Every command file starts with a "resFile:"
 * line naming output.prn and a "tag:" line.
 */
using PublicLib;
using System;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using static PublicLib.BillInfo;
using static PublicLib.ShardMethods;

namespace GreekEcrs
{
    public class IcsMicroIII
    {
        /// <summary>
        /// Settings used throughout: the DPH rate table, Footer, ShowDiscountInReceipt and the
        /// command file path VarosTMAddress.
        /// </summary>
        public setting Setting { get; }

        /// <summary>
        /// Maps a VAT rate to the code written last on a "plu" line: 6 gives 1, 9 and 13 give 2, 36
        /// gives 4 and 0 gives 5. Any other rate, such as 24, gives 3. Comparisons are exact, so
        /// 13.5 also gives 3.
        /// </summary>
        private int GetVATType(decimal VATRate)
        {
            if (VATRate == 6) return 1;
            if (VATRate == 9) return 2;
            if (VATRate == 13) return 2;
            if (VATRate == 36) return 4;
            if (VATRate == 0) return 5;

            return 3;
        }

        public IcsMicroIII(setting setting)
        {
            Setting = setting;
        }

        /// <summary>
        /// Returns the command lines for one item, joined with "\r\n" when there are several, or an
        /// empty string when mnozstvo is zero.
        /// </summary>
        public string SaleItem(Tovar tovar)
        {
            if (tovar.mnozstvo == 0) return string.Empty;

            // A negative quantity yields only a "mod" line for the absolute line amount and no
            // "plu". For example, -2 × 3.00 gives "mod" -6,00.
            if (tovar.mnozstvo < 0)
                return Mod(Math.Abs(tovar.cenapozlava * (decimal)tovar.mnozstvo));

            // A negative unit price with a positive quantity becomes a "dis" line for the whole
            // line amount. For example, 3 × -1.50 gives "dis" 4,50.
            if (tovar.cenapozlava < 0)
                return string.Format("\"dis\" {0:N2}", Math.Abs(tovar.cenapozlava * (decimal)tovar.mnozstvo));

            // With ShowDiscountInReceipt off, or when no branch below applies, the item goes out
            // at cenapozlava with no "mod" line.
            if (Setting.ShowDiscountInReceipt)
            {
                if (tovar.cenapozlava <= tovar.povcena)
                {
                    // When the sold price is under a tenth of povcena, the item is sent at the
                    // sold price without a "mod" line. This also catches a zero sold price, and a
                    // zero povcena, which is not divided by.
                    if (tovar.povcena == 0 || (tovar.cenapozlava / tovar.povcena) < 0.1M)
                    {
                        return Plu(tovar, tovar.cenapozlava);
                    }
                    else if (tovar.cenapozlava < tovar.cena)
                    {
                        // When cenapozlava is below cena, the item is printed at cena, followed by
                        // a "mod" for the difference times the quantity. For example, cena 5.00,
                        // cenapozlava 4.00 and quantity 2 give a plu at 5,00 and "mod" -2,00.
                        return (Plu(tovar, tovar.cena) + "\r\n")
                            + Mod((tovar.cena - tovar.cenapozlava) * (decimal)tovar.mnozstvo);
                    }
                    else
                    {
                        // Here cena is not above cenapozlava, so povcena becomes the shown price
                        // and the "mod" covers povcena minus cenapozlava per unit.
                        return (Plu(tovar, tovar.povcena) + "\r\n")
                            + Mod((tovar.povcena - tovar.cenapozlava) * (decimal)tovar.mnozstvo);
                    }
                }
                else if (tovar.cenapozlava < tovar.cena)
                {
                    // Here cenapozlava is above povcena but still below cena, so the same pair is
                    // sent: cena followed by a "mod".
                    return (Plu(tovar, tovar.cena) + "\r\n")
                        + Mod((tovar.cena - tovar.cenapozlava) * (decimal)tovar.mnozstvo);
                }
            }

            return Plu(tovar, tovar.cenapozlava);
        }

        /// <summary>
        /// Formats a fixed-width "plu" line in six fields. The barcode is left-aligned in 13
        /// columns, or a single space when blank, and nazov is cut to 27 characters and
        /// left-aligned in 27. The quantity takes 8 columns with three decimals, usePrice 10 with
        /// two, and the VAT rate 9 with none, followed by its GetVATType code. DPHType is 1-based
        /// into Setting.DPH, so DPHType 1 reads DPH[0].
        /// </summary>
        public string Plu(Tovar tovar, decimal usePrice)
        {
            return String.Format("\"plu\" {0,-13}{1,-27}{2,8:N3}{3,10:N2}{4,9:N0} {5}",
                string.IsNullOrWhiteSpace(tovar.barcode) ? " " : tovar.barcode.Trim(),
                tovar.nazov.Substring(0, Math.Min(tovar.nazov.Length, 27)),
                tovar.mnozstvo,
                usePrice,
                Setting.DPH[tovar.DPHType - 1],
                this.GetVATType(this.Setting.DPH[tovar.DPHType - 1]));
        }

        /// <summary>
        /// Callers pass a positive amount and the minus sign is added here, so 2 gives "mod" -2,00
        /// under el-GR.
        /// </summary>
        public string Mod(decimal DiscountAmount)
        {
            return string.Format("\"mod\" -{0:N2}", DiscountAmount);
        }

        /// <summary>
        /// Turns each nonblank line of Setting.Footer into a "foo" line ending in "\r\n". Splitting
        /// on the newline characters with RemoveEmptyEntries drops blank lines, so "A\r\n\r\nB"
        /// yields two lines.
        /// </summary>
        public string Footers()
        {
            if (!string.IsNullOrWhiteSpace(Setting.Footer))
            {
                string returnVal = "";
                var lines = Setting.Footer.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < lines.Length; i++)
                {
                    returnVal += (("\"foo\" " + lines[i]) + "\r\n");
                }

                return returnVal;
            }

            return string.Empty;
        }

        /// <summary>
        /// Pay writes the numeric value after the "to" tag.
        /// </summary>
        public enum PaymentType
        {
            Null = 0,
            Cash = 1,
            Card = 2,
            Check = 3,
        }

        /// <summary>
        /// Id numbers the payment within one command file. For example, Pay(Cash, 1, 20) under
        /// el-GR gives "to1"  1     20,00, with the amount right-aligned in 10 columns.
        /// </summary>
        public string Pay(PaymentType paymentType, int Id, decimal Amount)
        {
            return string.Format("\"to{0}\"  {1}{2,10:N2}", Id, (int)paymentType, Amount);
        }

        /// <summary>
        /// Returns 0 once the new command file has disappeared. It returns 9401 if the previous
        /// command file is still present after 10 seconds of delete attempts, and 5 if the new one
        /// is still there after 60 seconds.
        /// </summary>
        public int PrintReciept(ref BillInfo bill, bool MergeItems, string Signature = "", bool updateNumbers = true)
        {
            // Sets the thread culture so that the N2 and N3 formats use a comma as the decimal
            // separator, as in 4,50. The culture stays set on the thread after this call returns.
            CultureInfo.CurrentCulture = new CultureInfo("el-GR", false);
            var stringBuilder = new StringBuilder();
            stringBuilder.AppendLine("\"resFile:\" output.prn");
            stringBuilder.AppendLine(string.Format("\"tag:\" Lianiki#{0}", bill.TotalDokladNumber));
            // Footer lines are written ahead of the items.
            if (!string.IsNullOrWhiteSpace(Setting.Footer))
            {
                stringBuilder.AppendLine(Footers());
            }

            // MergeItems collapses the goods into one "ΕΙΔΗ" line per distinct DPH rate, at
            // quantity 1 and priced at the sum of those rows' Suma. The DPHType of the first row
            // with that rate is kept. For example, two rows at rate 13 with Suma 5 and 7 become
            // one line at 12,00.
            if (MergeItems)
            {
                var mergedItems = new System.Collections.Generic.Dictionary<float, decimal[]>();
                foreach (DataRow row in bill.GoodsListForStore(bill.isWipe).Rows)
                {
                    if (mergedItems.ContainsKey(Convert.ToSingle(row["DPH"])))
                    {
                        mergedItems[Convert.ToSingle(row["DPH"])][1] += Convert.ToDecimal(row["Suma"]);
                    }
                    else
                    {
                        mergedItems.Add(Convert.ToSingle(row["DPH"]), new decimal[] { Convert.ToDecimal(row["DPHType"]), Convert.ToDecimal(row["Suma"]) });
                    }
                }

                foreach (var item in mergedItems)
                {
                    // Because the merged item goes through SaleItem, a negative group total
                    // becomes a "dis" line.
                    var tovar = new Tovar(true)
                    {
                        nazov = "ΕΙΔΗ",
                        cenapozlava = item.Value[1],
                        mnozstvo = 1,
                        DPHType = Convert.ToInt32(item.Value[0]),
                    };
                    stringBuilder.AppendLine(SaleItem(tovar));
                }
            }
            else
            {
                foreach (DataRow row in bill.GoodsListForStore(bill.isWipe).Rows)
                {
                    var tovar = new Tovar(true);
                    // Each row is copied into a Tovar so that SaleItem applies its price rules to
                    // every item separately.
                    bill.FillTovarWithRow(ref tovar, row);
                    stringBuilder.AppendLine(SaleItem(tovar));
                }
            }

            AddPayment(bill, stringBuilder);

            // The output.prn named in the "resFile:" line is taken from the command file's
            // directory, and any leftover copy is removed before sending.
            var file = new FileInfo(Setting.VarosTMAddress);
            var output = new FileInfo(Path.Combine(file.DirectoryName, "output.prn"));
            if (output.Exists)
            {
                output.Delete();
            }

            var stopWatch = Stopwatch.StartNew();
            // Keeps trying to remove the previous command file, logging each failure and pausing a
            // second. FileInfo.Delete does not throw for a missing file, so the loop ends as soon
            // as the file is gone. After 10 seconds it gives up with 9401.
            do
            {
                try
                {
                    file.Delete();
                }
                catch (Exception ex)
                {
                    using (var errorLoger = new ErrorLoger())
                    {
                        errorLoger.Log("Failed to delete Output file", ex);
                    }

                    Thread.Sleep(1000);
                }

                if (stopWatch.Elapsed > TimeSpan.FromSeconds(10))
                    return 9401;
            }
            while (File.Exists(file.FullName));

            // Writes the whole command text at once with Encoding.Default, replacing any earlier
            // content.
            using (var streamWriter = new StreamWriter(file.FullName, false, Encoding.Default))
            {
                streamWriter.Write(stringBuilder.ToString());
                streamWriter.Flush();
                streamWriter.Close();
            }

            stopWatch.Restart();
            // Polls every 100 ms until the command file disappears. After 60 seconds it returns 5
            // and leaves the file in place.
            while (File.Exists(file.FullName))
            {
                Thread.Sleep(100);
                if (stopWatch.Elapsed > TimeSpan.FromSeconds(60))
                    return 5;
            }
            stopWatch.Stop();

            return 0;
        }

        /// <summary>
        /// Adds "to" lines by Payway: cash pays Prijem, and card pays Billsuma. The mixed case pays
        /// Hotovost in cash as payment 1 and the rest by card as payment 2, so a total of 30 with
        /// Hotovost 10 gives 10 cash and 20 card. Any other Payway adds no payment line.
        /// </summary>
        private void AddPayment(BillInfo bill, StringBuilder stringBuilder)
        {
            if (bill.Payway == Payways.Hotovost)
            {
                stringBuilder.AppendLine(Pay(PaymentType.Cash, 1, bill.Prijem));
            }
            else if (bill.Payway == Payways.Karta)
            {
                stringBuilder.AppendLine(Pay(PaymentType.Card, 1, bill.Billsuma(bill.isWipe)));
            }
            else if (bill.Payway == Payways.Hotovost_a_Karta)
            {
                stringBuilder.AppendLine(Pay(PaymentType.Cash, 1, bill.Hotovost));
                stringBuilder.AppendLine(Pay(PaymentType.Card, 2, bill.Billsuma(bill.isWipe) - bill.Hotovost));
            }
        }

        /// <summary>
        /// Sends a table's items between "tbo" and "tbc", skipping rows whose primaryPackage is
        /// true. When no row is sent, nothing is written and 0 is returned.
        /// </summary>
        public int RestaurantOrder(BillInfo bill, String TableName)
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.AppendLine("\"resFile:\" output.prn");
            stringBuilder.AppendLine("\"tag:\" Table#" + TableName);
            stringBuilder.AppendLine("\"tbo\" " + TableName);
            bool anyItemSent = false;
            foreach (DataRow row in bill.GoodsListForStore(bill.isWipe).Rows)
            {
                if (row["primaryPackage"] == DBNull.Value || !Convert.ToBoolean(row["primaryPackage"]))
                {
                    var tovar = new Tovar(true);
                    bill.FillTovarWithRow(ref tovar, row);
                    // A zero or negative price becomes a "dis" line for the whole line amount, not
                    // a sale. A discounted item goes at its list price, then a "mod" for the
                    // difference, as in SaleItem.
                    if (tovar.cenapozlava > 0)
                    {
                        // Math.Max makes cena the shown price unless cenapozlava is higher, so a
                        // "mod" follows only when cenapozlava is under cena.
                        stringBuilder.AppendLine(Plu(tovar, Math.Max(tovar.cena, tovar.cenapozlava)));
                        if (tovar.cenapozlava < tovar.cena)
                        {
                            stringBuilder.AppendLine(Mod((tovar.cena - tovar.cenapozlava) * (decimal)tovar.mnozstvo));
                        }
                    }
                    else
                    {
                        stringBuilder.AppendLine(string.Format("\"dis\" {0:N2}", Math.Abs(tovar.cenapozlava * (decimal)tovar.mnozstvo)));
                    }

                    anyItemSent = true;
                }
            }

            stringBuilder.AppendLine("\"tbc\" " + TableName);
            if (anyItemSent)
            {
                return WriteToFile(stringBuilder);
            }

            return 0;
        }

        /// <summary>
        /// Writes the command text to VarosTMAddress and waits for the file to disappear, returning
        /// 0, 9401 or 9402.
        /// </summary>
        private int WriteToFile(StringBuilder stringBuilder)
        {
            var stopWatch = Stopwatch.StartNew();
            var file = new FileInfo(Setting.VarosTMAddress);
            // Makes a single removal attempt. On failure it logs and waits a second, then writes
            // anyway unless 10 seconds have already passed.
            if (file.Exists)
            {
                try
                {
                    file.Delete();
                }
                catch (Exception ex)
                {
                    using (var errorLoger = new ErrorLoger())
                    {
                        errorLoger.Log("Failed to delete Output file", ex);
                    }

                    Thread.Sleep(1000);
                }

                if (stopWatch.Elapsed > TimeSpan.FromSeconds(10))
                    return 9401;
            }

            using (var streamWriter = new StreamWriter(Setting.VarosTMAddress, false, Encoding.Default))
            {
                streamWriter.Write(stringBuilder.ToString());
                streamWriter.Flush();
                streamWriter.Close();
            }

            // Polls every 500 ms. After 10 seconds it deletes the command file itself and returns
            // 9402.
            stopWatch.Restart();
            while (File.Exists(Setting.VarosTMAddress))
            {
                Thread.Sleep(500);
                if (stopWatch.Elapsed > TimeSpan.FromSeconds(10))
                {
                    File.Delete(Setting.VarosTMAddress);
                    return 9402;
                }
            }

            return 0;
        }

        /// <summary>
        /// Sends the row in dr as one "plu" line with its quantity negated, inside "tbo" and "tbc";
        /// a quantity of 2 becomes -2,000. Plu is called directly because SaleItem would turn a
        /// negative quantity into a "mod" line. The new BillInfo serves only to fill the Tovar.
        /// </summary>
        public int RestaurantCancelItem(string TableName, DataRow dr)
        {
            var bill = new BillInfo(Setting);
            var tovar = new Tovar(true);
            bill.FillTovarWithRow(ref tovar, dr);
            tovar.mnozstvo = -tovar.mnozstvo;
            var stringBuilder = new StringBuilder();
            stringBuilder.AppendLine("\"resFile:\" output.prn");
            stringBuilder.AppendLine("\"tag:\" Table#" + TableName);
            stringBuilder.AppendLine("\"tbo\" " + TableName);
            stringBuilder.AppendLine(Plu(tovar, tovar.cenapozlava));
            stringBuilder.AppendLine("\"tbc\" " + TableName);
            return WriteToFile(stringBuilder);
        }

        /// <summary>
        /// Karta pays by card, and every other Payway, the mixed one included, pays the whole Suma
        /// in cash. The table is ended with "to" rather than "tbc".
        /// </summary>
        public int RestaurantCloseTable(string TableName, decimal Suma, Payways payways)
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.AppendLine("\"resFile:\" output.prn");
            stringBuilder.AppendLine("\"tag:\" Table#" + TableName);
            stringBuilder.AppendLine("\"tbo\" " + TableName);
            if (payways == Payways.Karta)
            {
                stringBuilder.AppendLine(Pay(PaymentType.Card, 1, Suma));
            }
            else
            {
                stringBuilder.AppendLine(Pay(PaymentType.Cash, 1, Suma));
            }

            stringBuilder.AppendLine("\"to\" " + TableName);
            return WriteToFile(stringBuilder);
        }

        /// <summary>
        /// Works like the Suma overload, except that AddPayment supplies the payment lines, so a
        /// mixed payment is split into cash and card.
        /// </summary>
        public int RestaurantCloseTable(BillInfo bill, string TableName)
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.AppendLine("\"resFile:\" output.prn");
            stringBuilder.AppendLine("\"tag:\" Table#" + TableName);
            stringBuilder.AppendLine("\"tbo\" " + TableName);
            AddPayment(bill, stringBuilder);
            stringBuilder.AppendLine("\"to\" " + TableName);
            return WriteToFile(stringBuilder);
        }
    }
}
