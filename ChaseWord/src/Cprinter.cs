/*
 * Lists the system's installed printers, with the printer that a new PrintDocument targets placed
 * first and no name repeated.
 */
using System.Collections.Generic;
using System.Drawing.Printing;

namespace ChaseWord{
    public class Cprinter {
        private static readonly PrintDocument fPrintDocument = new();
        public static string DefaultPrinter => fPrintDocument.PrinterSettings.PrinterName;
        public static List<string> GetLocalPrinter(){
            // Seeding with the default printer keeps it at index zero, ahead of the installed
            // names.
            List<string> fPrinterCol = new() { DefaultPrinter };
            foreach (string fPrinterName in PrinterSettings.InstalledPrinters) {
                if (!fPrinterCol.Contains(fPrinterName)) { fPrinterCol.Add(fPrinterName); }
            }
            return fPrinterCol;
        }
    }
}
