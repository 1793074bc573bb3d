#!/usr/bin/env bash
# The stand-in printer. The machine has no printer, so printing goes to a real CUPS print queue
# named PDF, backed by the cups-pdf virtual printer: it writes each printed job as a PDF file, by
# its default "Out ${HOME}/PDF" into the PDF folder of the user who printed (/root/PDF for root).
# Run as root: installs CUPS and cups-pdf, starts cupsd unless one answers, and makes PDF the
# accepting default queue. Mono's printing (System.Drawing.Printing) finds it through CUPS.
set -euo pipefail
export DEBIAN_FRONTEND=noninteractive

dpkg -s cups printer-driver-cups-pdf >/dev/null 2>&1 || {
  apt-get update
  apt-get install -y cups printer-driver-cups-pdf
}

running() { lpstat -r 2>/dev/null | grep -qx "scheduler is running"; }
running || /usr/sbin/cupsd
for _ in $(seq 30); do running && break; sleep 1; done
running

lpadmin -p PDF -v cups-pdf:/ -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd -E
lpadmin -d PDF
lpstat -d -v
