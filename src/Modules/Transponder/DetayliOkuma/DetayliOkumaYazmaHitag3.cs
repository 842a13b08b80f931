/*
 * Sends commands to a transponder reader over the serial port and turns each text reply into a
 * SerialPortResult<string>. Each method sets the serial-port and FTDI timeouts, writes a command
 * built by DetayliOkumaYazmaHitag3Komut, waits 300 ms and reads one reply. It then strips every
 * 'p' and 'P' and switches on the four characters at offset 4. PaketSorgula checks a package
 * status, Hitag3IdeOku cuts out an ID whose length depends on HitagTip, and TransponderMemory cuts
 * out a 64-character memory block, resending on one status. All three reset and write static
 * fields on Degiskenlerr, which callers can read after the call, and choose Turkish or English
 * text from Degiskenlerr.dil.
 */
using System;
using System.Threading;
using EllaRen.SeriPort.Komutlar.Transponder;

namespace EllaRen.SeriPort.Modules.Transponder.DetayliOkuma
{
    /// <summary>
    /// Holds only static methods and no fields of its own. Everything that survives a call is kept
    /// in Degiskenlerr: say_, HataliGeldi, basarisiz_sonuc, pro_transponder_mode and the two memory
    /// flags. Callers that need more than the returned message and data must read those fields
    /// right after the call, before another method here resets them on entry.
    /// </summary>
    public class DetayliOkumaYazmaHitag3
    {
        /// <summary>
        /// Sends the package query built from data and reports the outcome. Status A507 gives
        /// success, and A505 gives the package message with HataliGeldi set to "1". Every other
        /// outcome ends in the restart-device message, the write-failed text or a generic
        /// read-failed text. Traced path by path, the returned Message is never empty, so callers
        /// can always show it.
        /// </summary>
        public static SerialPortResult<string> PaketSorgula(string data)
        {
            // say_ counts failed passes of the loop below, and the 0 written here is the start
            // value the >= 1 test is measured from. HataliGeldi is cleared so that a "1" seen
            // after this call returns was set by this call and not by an earlier one.
            Degiskenlerr.say_ = 0;
            Degiskenlerr.HataliGeldi = "";
            // Message starts empty because the check after the switch treats an empty Message as
            // "no outcome recorded in this pass" and sends that case to the restart path.
            var serialResult = new SerialPortResult<string>();
            serialResult.Message = "";
            // The loop repeats only through the continue statements below. They run when a pass
            // records no message and say_ is still under 1 after its increment. Every other path
            // leaves through a return or the break in the catch.
            while (true)
            {
                try
                {
                    // Both timeouts are set before the command is written, so the read below runs
                    // under them. The value here is 5000, while Hitag3IdeOku sets 10000 and
                    // TransponderMemory sets 25000 for their reads.
                    SeriPortConstants.SerialPortTimeOutDegistir(5000);
                    SeriPortConstants.FtdiTimeOutDegistir(5000);
                    // The caller's data is handed unchanged to
                    // DetayliOkumaYazmaHitag3Komut.PaketSorgula to build the command text. A
                    // failed write does not skip the read that follows. It only leaves a message
                    // behind.
                    var yazildiMi = SeriPortConstants.SeriPortYaz(DetayliOkumaYazmaHitag3Komut.PaketSorgula(data));
                    // Holds the thread for 300 ms between the write and the read. All three
                    // methods in this class use the same pause, so a reply that arrives later than
                    // the read timeout allows is handled by each one's failure path.
                    Thread.Sleep(300);
                    // A failed write makes Message non-empty, so the empty-message restart path
                    // after the switch is skipped. Unless a recognised status below overwrites it,
                    // this write-failed text is what the caller receives.
                    if (!yazildiMi.IsSuccess)
                    {
                        serialResult.Message =
                            "Transponder Oku Komutu Yazılamadı";
                    }
                    var serialData2 = SeriPortConstants.SeriPortOku();
                    // A reply is parsed only when the read succeeded and the text contains no NUL
                    // followed by a carriage return. Otherwise nothing here sets a message and the
                    // pass falls to the empty-message check. A null Data would throw inside
                    // IndexOf and reach the catch instead.
                    if (serialData2.IsSuccess && !(serialData2.Data.IndexOf("\0\r", StringComparison.Ordinal) >= 0))
                    {
                        // Every 'p' and 'P' is removed wherever it appears, before any offset is
                        // taken, so all offsets below count positions in the stripped text.
                        // Example: raw "00p00A507" and raw "p0000A507" both become "0000A507".
                        serialData2.Data = serialData2.Data.Replace("p", "").Replace("P", "");
                        // The status is the four characters at positions 4 to 7 of the stripped
                        // reply. Example: "0000A507" gives "A507". A stripped reply shorter than 8
                        // characters makes Substring throw, and the catch below handles that like
                        // any other failure.
                        var res = serialData2.Data.Substring(4, 4);
                        switch (res)
                        {
                            // A507 is the only case in this method that sets IsSuccess from the
                            // reply. Data is left unset, so callers get only the message from this
                            // query.
                            case "A507":
                                serialResult.Message = "Transponder Okuma Başarılı";
                                serialResult.IsSuccess = true;
                                break;
                            // A505 marks HataliGeldi and picks the package text by language. Only
                            // the exact value "tr-TR" selects Turkish. Any other value of dil,
                            // including null, selects English, because == on strings does not
                            // throw on null.
                            case "A505":
                                try
                                {
                                    Degiskenlerr.HataliGeldi = "1";
                                    if (Degiskenlerr.dil == "tr-TR")
                                    {
                                        serialResult.Message = "İlgili paketiniz yok. Uygulamayı kullanmak için paket (CRY-COD-TRA01) satın alınız.-001";
                                    }
                                    else
                                    {
                                        serialResult.Message = "You have no relevant package. You need to buy a package (CRY-COD-TRA01) to use the application.-001";
                                    }
                                }
                                catch
                                {
                                    serialResult.Message =
                                    "Transponder Okuma Başarısız";
                                }
                                break;
                        }
                    }
                    // An empty Message at this point means the write succeeded but no known status
                    // was parsed. The read failed, the reply held NUL plus CR, or the status was
                    // neither A507 nor A505.
                    if (serialResult.Message.Length == 0)
                    {
                        // say_ rises from the 0 set on entry to 1, which meets the >= 1 test. One
                        // empty pass therefore leads straight to the restart message and return,
                        // and the continue below would only run if say_ were still under 1 after
                        // the increment.
                        Degiskenlerr.say_ = Degiskenlerr.say_ + 1;
                        if (Degiskenlerr.say_ >= 1)
                        {
                            // HataliGeldi is set to "1" on this path as well as on A505, so a
                            // caller checking that field sees both the package refusal and a
                            // missing or unrecognised reply as errors.
                            Degiskenlerr.HataliGeldi = "1";
                            if (Degiskenlerr.dil == "tr-TR")
                            {
                                serialResult.Message =
                                "Lütfen cihazı ve programı tekrar açıp yeniden deneyiniz.";
                            }
                            else
                            {
                                serialResult.Message =
                                "Please turn on the device and program again and try again";
                            }
                            serialResult.IsSuccess = true;
                            return serialResult;
                        }
                        continue;
                    }
                    // Reached only with a non-empty Message: the A507 success text, the A505
                    // package text, or the write-failed text when no status overwrote it.
                    return serialResult;
                }
                catch (Exception err)
                {
                    // The catch repeats the empty-message handling. An exception thrown before any
                    // message was set therefore ends in the same restart message as an unparsed
                    // reply, for example a stripped reply under 8 characters or a failing read.
                    if (serialResult.Message.Length == 0)
                    {
                        Degiskenlerr.say_ = Degiskenlerr.say_ + 1;
                        if (Degiskenlerr.say_ >= 1)
                        {
                            Degiskenlerr.HataliGeldi = "1";
                            if (Degiskenlerr.dil == "tr-TR")
                            {
                                serialResult.Message =
                                "Lütfen cihazı ve programı tekrar açıp yeniden deneyiniz.";
                            }
                            else
                            {
                                serialResult.Message =
                                "Please turn on the device and program again and try again";
                            }
                            serialResult.IsSuccess = true;
                            return serialResult;
                        }
                        continue;
                    }
                    // A non-empty Message here can only be the write-failed text, since nothing
                    // after the switch throws. The exception's own message is written and then at
                    // once replaced, so the caller sees only the generic read-failed text.
                    serialResult.IsSuccess = true;
                    serialResult.Message = err.Message;
                    serialResult.Message =
                                    "Transponder Okuma Başarısız";
                    break;
                }
                break;
            }
            return serialResult;
        }
        /// <summary>
        /// Reads a transponder ID in one attempt, with no loop. Status A501 puts the ID in Data and
        /// sets IsSuccess, A500 gives a coded failure message, and any other status gives the -150
        /// message. When the read fails or the reply holds NUL plus CR, the else at the end returns
        /// at once with Message empty, or with the write-failed text, and no restart message.
        /// </summary>
        public static SerialPortResult<string> Hitag3IdeOku()
        {
            Degiskenlerr.say_ = 0;
            Degiskenlerr.HataliGeldi = "";
            var serialResult = new SerialPortResult<string>();
            serialResult.Message = "";
            // basarisiz_sonuc is cleared on entry because each failure branch below writes it only
            // while it is still empty. The first failure recorded during this call is the one that
            // stays for the caller to read.
            Degiskenlerr.basarisiz_sonuc = "";
            try
            {
                // The 10000 value governs the single read below. This method never resends, so
                // that one read decides the outcome.
                SeriPortConstants.SerialPortTimeOutDegistir(10000);
                SeriPortConstants.FtdiTimeOutDegistir(10000);
                var yazildiMi = SeriPortConstants.SeriPortYaz(DetayliOkumaYazmaHitag3Komut.Hitag3IdeOku());
                Thread.Sleep(300);
                if (!yazildiMi.IsSuccess)
                {
                    serialResult.Message =
                        "Transponder Oku Komutu Yazılamadı";
                }
                var serialData2 = SeriPortConstants.SeriPortOku();
                // This is the same guard as in PaketSorgula, written with < 0. When it fails, the
                // else at the bottom of this block returns the result without setting any message.
                if (serialData2.IsSuccess && serialData2.Data.IndexOf("\0\r", StringComparison.Ordinal) < 0)
                {
                    serialData2.Data = serialData2.Data.Replace("p", "").Replace("P", "");
                    var durumKodu = serialData2.Data.Substring(4, 4);
                    // durumKodu chooses between A501, A500 and everything else. 'A al' is listed
                    // together with default, so it gets exactly the -150 handling that any unknown
                    // status gets.
                    switch (durumKodu)
                    {
                        // Success is set before the ID is cut out. If a Substring below throws
                        // because the reply is too short, the outer catch sets IsSuccess back to
                        // false, replaces the message and records the exception in
                        // basarisiz_sonuc.
                        case "A501":
                            serialResult.Message = "Transponder Okuma Başarılı";
                            serialResult.IsSuccess = true;
                            // The comparisons on HitagTip are exact and case-sensitive, so only
                            // the four spellings tested in this chain lead to the 14-character
                            // cut. A value spelled any other way, null or empty falls through to
                            // the 12/10 branch at the end.
                            if (Degiskenlerr.HitagTip == "HitagPCF7936")
                            {
                                if (Degiskenlerr.CihazEllaRenPLUSMi == "EVET")
                                {
                                    // Devices marked CihazEllaRenPLUSMi == "EVET" carry two more
                                    // characters before the payload, so each payload offset in
                                    // this file is 10 for them and 8 for the others. The four
                                    // Hitag2/PCF7936 types take a 14-character ID. That needs a
                                    // stripped reply of at least 24 characters on PLUS (10 + 14)
                                    // and 22 otherwise (8 + 14).
                                    serialResult.Data = serialData2.Data.Substring(10, 14);
                                }
                                else
                                {
                                    serialResult.Data = serialData2.Data.Substring(8, 14);
                                }
                            }
                            else
                            {
                                // Each else level tests one more type name. Their order does not
                                // change the result, because the names are distinct and every
                                // match makes the same offset-and-length cut.
                                if (Degiskenlerr.HitagTip == "Hitag2EE")
                                {
                                    if (Degiskenlerr.CihazEllaRenPLUSMi == "EVET")
                                    {
                                        serialResult.Data = serialData2.Data.Substring(10, 14);
                                    }
                                    else
                                    {
                                        serialResult.Data = serialData2.Data.Substring(8, 14);
                                    }
                                }
                                else
                                {
                                    if (Degiskenlerr.HitagTip == "Hitag2BMW")
                                    {
                                        if (Degiskenlerr.CihazEllaRenPLUSMi == "EVET")
                                        {
                                            serialResult.Data = serialData2.Data.Substring(10, 14);
                                        }
                                        else
                                        {
                                            serialResult.Data = serialData2.Data.Substring(8, 14);
                                        }
                                    }
                                    else
                                    {
                                        if (Degiskenlerr.HitagTip == "Hitag2Extended")
                                        {
                                            if (Degiskenlerr.CihazEllaRenPLUSMi == "EVET")
                                            {
                                                serialResult.Data = serialData2.Data.Substring(10, 14);
                                            }
                                            else
                                            {
                                                serialResult.Data = serialData2.Data.Substring(8, 14);
                                            }
                                        }
                                        else
                                        {
                                            // Any other HitagTip value first tries a 12-character
                                            // ID and falls back to 10 only if that cut throws.
                                            // Unflagged example: a 19-character stripped reply
                                            // cannot give Substring(8, 12), which needs 20
                                            // characters, so Substring(8, 10), which needs 18, is
                                            // used instead.
                                            try
                                            {
                                                if (Degiskenlerr.CihazEllaRenPLUSMi == "EVET")
                                                {
                                                    serialResult.Data = serialData2.Data.Substring(10, 12);
                                                }
                                                else
                                                {
                                                    serialResult.Data = serialData2.Data.Substring(8, 12);
                                                }
                                            }
                                            catch
                                            {
                                                // The fallback has no guard of its own. An unflagged
                                                // reply under 18 stripped characters, or a flagged
                                                // one under 20, throws again and reaches the outer
                                                // catch, which returns failure with the -10 record.
                                                if (Degiskenlerr.CihazEllaRenPLUSMi == "EVET")
                                                {
                                                    serialResult.Data = serialData2.Data.Substring(10, 10);
                                                }
                                                else
                                                {
                                                    serialResult.Data = serialData2.Data.Substring(8, 10);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        // A500 is a failure reported by the device. The two characters right after
                        // the status hold an error code that picks the message: position 10 when
                        // the device flag is "EVET", position 8 otherwise. IsSuccess is not
                        // touched here, and the switch then breaks to the final return.
                        case "A500":
                            // The flagged and unflagged branches differ only in the offset of the
                            // code, 10 against 8. Both map the same fifteen codes to the same
                            // texts and record the failure the same way.
                            if (Degiskenlerr.CihazEllaRenPLUSMi == "EVET")
                            {
                                try
                                {
                                    try
                                    {
                                        // The first failure record holds the whole stripped reply
                                        // after a prefix, so the raw code can still be read later.
                                        // The empty catch only swallows an exception from Length,
                                        // such as a null field, and leaves the record as it was.
                                        if (Degiskenlerr.basarisiz_sonuc.Length == 0)
                                        {
                                            Degiskenlerr.basarisiz_sonuc = "Başarısız-" + serialData2.Data;
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    // HataliGeldi is set before the code is read, so it stays "1"
                                    // even when the code cut throws and the catch writes the
                                    // generic message.
                                    Degiskenlerr.HataliGeldi = "1";
                                    // Example on a flagged device: the stripped reply
                                    // "0000A500XX11" has "11" at positions 10 and 11, so the
                                    // not-detected text is chosen. Each else-if below cuts the
                                    // same two characters again and compares them to the next
                                    // code.
                                    if (serialData2.Data.Substring(10, 2) == "00")
                                    {
                                        if (Degiskenlerr.dil == "tr-TR")
                                        {
                                            serialResult.Message = "İşlem Başarısız (00)";
                                        }
                                        else
                                        {
                                            serialResult.Message = "Action Failed (00)";
                                        }
                                    }
                                    else
                                    {
                                        if (serialData2.Data.Substring(10, 2) == "10")
                                        {
                                            if (Degiskenlerr.dil == "tr-TR")
                                            {
                                                serialResult.Message = "İşlem Başarısız (10)";
                                            }
                                            else
                                            {
                                                serialResult.Message = "Action Failed (10)";
                                            }
                                        }
                                        else
                                        {
                                            if (serialData2.Data.Substring(10, 2) == "11")
                                            {
                                                if (Degiskenlerr.dil == "tr-TR")
                                                {
                                                    serialResult.Message = "Transponder Algılanamadı (11)";
                                                }
                                                else
                                                {
                                                    serialResult.Message = "Tranponder Not Detected (11)";
                                                }
                                            }
                                            else
                                            {
                                                // Codes 12, 1B, 1C and 1D get their own wording:
                                                // wrong secret key, read failed, write failed and
                                                // authentication failed. Codes 00, 10 and 13 to 1A
                                                // share the action-failed wording with the code
                                                // appended in parentheses.
                                                if (serialData2.Data.Substring(10, 2) == "12")
                                                {
                                                    if (Degiskenlerr.dil == "tr-TR")
                                                    {
                                                        serialResult.Message = "Secret Key yanlış (12)";
                                                    }
                                                    else
                                                    {
                                                        serialResult.Message = "Secret Key is Wrong (12)";
                                                    }
                                                }
                                                else
                                                {
                                                    // From code 13 onward the texts have no space before
                                                    // the parenthesis, while 00, 10, 11 and 12 have one,
                                                    // in both languages. Code that parses these messages
                                                    // cannot count on a fixed spacing.
                                                    if (serialData2.Data.Substring(10, 2) == "13")
                                                    {
                                                        if (Degiskenlerr.dil == "tr-TR")
                                                        {
                                                            serialResult.Message = "İşlem Başarısız(13)";
                                                        }
                                                        else
                                                        {
                                                            serialResult.Message = "Action Failed(13)";
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (serialData2.Data.Substring(10, 2) == "14")
                                                        {
                                                            if (Degiskenlerr.dil == "tr-TR")
                                                            {
                                                                serialResult.Message = "İşlem Başarısız(14)";
                                                            }
                                                            else
                                                            {
                                                                serialResult.Message = "Action Failed(14)";
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (serialData2.Data.Substring(10, 2) == "15")
                                                            {
                                                                if (Degiskenlerr.dil == "tr-TR")
                                                                {
                                                                    serialResult.Message = "İşlem Başarısız(15)";
                                                                }
                                                                else
                                                                {
                                                                    serialResult.Message = "Action Failed(15)";
                                                                }
                                                            }
                                                            else
                                                            {
                                                                if (serialData2.Data.Substring(10, 2) == "16")
                                                                {
                                                                    if (Degiskenlerr.dil == "tr-TR")
                                                                    {
                                                                        serialResult.Message = "İşlem Başarısız(16)";
                                                                    }
                                                                    else
                                                                    {
                                                                        serialResult.Message = "Action Failed(16)";
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    if (serialData2.Data.Substring(10, 2) == "17")
                                                                    {
                                                                        if (Degiskenlerr.dil == "tr-TR")
                                                                        {
                                                                            serialResult.Message = "İşlem Başarısız(17)";
                                                                        }
                                                                        else
                                                                        {
                                                                            serialResult.Message = "Action Failed(17)";
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        if (serialData2.Data.Substring(10, 2) == "18")
                                                                        {
                                                                            if (Degiskenlerr.dil == "tr-TR")
                                                                            {
                                                                                serialResult.Message = "İşlem Başarısız(18)";
                                                                            }
                                                                            else
                                                                            {
                                                                                serialResult.Message = "Action Failed(18)";
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            if (serialData2.Data.Substring(10, 2) == "19")
                                                                            {
                                                                                if (Degiskenlerr.dil == "tr-TR")
                                                                                {
                                                                                    serialResult.Message = "İşlem Başarısız(19)";
                                                                                }
                                                                                else
                                                                                {
                                                                                    serialResult.Message = "Action Failed(19)";
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                // Codes are matched as exact uppercase strings, so a
                                                                                // reply carrying "1a" in place of "1A" matches none
                                                                                // of them and ends in the generic text.
                                                                                if (serialData2.Data.Substring(10, 2) == "1A")
                                                                                {
                                                                                    if (Degiskenlerr.dil == "tr-TR")
                                                                                    {
                                                                                        serialResult.Message = "İşlem Başarısız(1A)";
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        serialResult.Message = "Action Failed(1A)";
                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    if (serialData2.Data.Substring(10, 2) == "1B")
                                                                                    {
                                                                                        if (Degiskenlerr.dil == "tr-TR")
                                                                                        {
                                                                                            serialResult.Message = "Okuma Başarısız(1B)";
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            serialResult.Message = "Read Failed(1B)";
                                                                                        }
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        if (serialData2.Data.Substring(10, 2) == "1C")
                                                                                        {
                                                                                            if (Degiskenlerr.dil == "tr-TR")
                                                                                            {
                                                                                                serialResult.Message = "Yazma Başarısız(1C)";
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                serialResult.Message = "Write Failed(1C)";
                                                                                            }
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            if (serialData2.Data.Substring(10, 2) == "1D")
                                                                                            {
                                                                                                if (Degiskenlerr.dil == "tr-TR")
                                                                                                {
                                                                                                    serialResult.Message = "Authentication Başarısız(1D)";
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    serialResult.Message = "Authentication Failed(1D)";
                                                                                                }
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                // Any two-character value outside the fifteen listed
                                                                                                // ends in the generic read-failed text in Turkish,
                                                                                                // whatever dil is, and the code is not shown.
                                                                                                serialResult.Message =
                                                                        "Transponder Okuma Başarısız";
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                catch
                                {
                                    // Reached when the flagged reply is too short to hold the
                                    // code, that is under 12 stripped characters. The failure
                                    // record and HataliGeldi were already set before the throw.
                                    serialResult.Message =
                                    "Transponder Okuma Başarısız";
                                }
                            }
                            else
                            {
                                // Unflagged devices use the same table at offset 8. Their reply
                                // needs at least 10 stripped characters, or the cut throws and the
                                // catch writes the generic message.
                                try
                                {
                                    try
                                    {
                                        if (Degiskenlerr.basarisiz_sonuc.Length == 0)
                                        {
                                            Degiskenlerr.basarisiz_sonuc = "Başarısız-" + serialData2.Data;
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    Degiskenlerr.HataliGeldi = "1";
                                    // Example on an unflagged device: the stripped reply
                                    // "0000A50012" has "12" at positions 8 and 9, so the
                                    // wrong-secret-key text is chosen in the language dil selects.
                                    if (serialData2.Data.Substring(8, 2) == "00")
                                    {
                                        if (Degiskenlerr.dil == "tr-TR")
                                        {
                                            serialResult.Message = "İşlem Başarısız (00)";
                                        }
                                        else
                                        {
                                            serialResult.Message = "Action Failed (00)";
                                        }
                                    }
                                    else
                                    {
                                        if (serialData2.Data.Substring(8, 2) == "10")
                                        {
                                            if (Degiskenlerr.dil == "tr-TR")
                                            {
                                                serialResult.Message = "İşlem Başarısız (10)";
                                            }
                                            else
                                            {
                                                serialResult.Message = "Action Failed (10)";
                                            }
                                        }
                                        else
                                        {
                                            if (serialData2.Data.Substring(8, 2) == "11")
                                            {
                                                if (Degiskenlerr.dil == "tr-TR")
                                                {
                                                    serialResult.Message = "Transponder Algılanamadı (11)";
                                                }
                                                else
                                                {
                                                    serialResult.Message = "Tranponder Not Detected (11)";
                                                }
                                            }
                                            else
                                            {
                                                if (serialData2.Data.Substring(8, 2) == "12")
                                                {
                                                    if (Degiskenlerr.dil == "tr-TR")
                                                    {
                                                        serialResult.Message = "Secret Key yanlış (12)";
                                                    }
                                                    else
                                                    {
                                                        serialResult.Message = "Secret Key is Wrong (12)";
                                                    }
                                                }
                                                else
                                                {
                                                    if (serialData2.Data.Substring(8, 2) == "13")
                                                    {
                                                        if (Degiskenlerr.dil == "tr-TR")
                                                        {
                                                            serialResult.Message = "İşlem Başarısız(13)";
                                                        }
                                                        else
                                                        {
                                                            serialResult.Message = "Action Failed(13)";
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (serialData2.Data.Substring(8, 2) == "14")
                                                        {
                                                            if (Degiskenlerr.dil == "tr-TR")
                                                            {
                                                                serialResult.Message = "İşlem Başarısız(14)";
                                                            }
                                                            else
                                                            {
                                                                serialResult.Message = "Action Failed(14)";
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (serialData2.Data.Substring(8, 2) == "15")
                                                            {
                                                                if (Degiskenlerr.dil == "tr-TR")
                                                                {
                                                                    serialResult.Message = "İşlem Başarısız(15)";
                                                                }
                                                                else
                                                                {
                                                                    serialResult.Message = "Action Failed(15)";
                                                                }
                                                            }
                                                            else
                                                            {
                                                                if (serialData2.Data.Substring(8, 2) == "16")
                                                                {
                                                                    if (Degiskenlerr.dil == "tr-TR")
                                                                    {
                                                                        serialResult.Message = "İşlem Başarısız(16)";
                                                                    }
                                                                    else
                                                                    {
                                                                        serialResult.Message = "Action Failed(16)";
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    if (serialData2.Data.Substring(8, 2) == "17")
                                                                    {
                                                                        if (Degiskenlerr.dil == "tr-TR")
                                                                        {
                                                                            serialResult.Message = "İşlem Başarısız(17)";
                                                                        }
                                                                        else
                                                                        {
                                                                            serialResult.Message = "Action Failed(17)";
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        if (serialData2.Data.Substring(8, 2) == "18")
                                                                        {
                                                                            if (Degiskenlerr.dil == "tr-TR")
                                                                            {
                                                                                serialResult.Message = "İşlem Başarısız(18)";
                                                                            }
                                                                            else
                                                                            {
                                                                                serialResult.Message = "Action Failed(18)";
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            if (serialData2.Data.Substring(8, 2) == "19")
                                                                            {
                                                                                if (Degiskenlerr.dil == "tr-TR")
                                                                                {
                                                                                    serialResult.Message = "İşlem Başarısız(19)";
                                                                                }
                                                                                else
                                                                                {
                                                                                    serialResult.Message = "Action Failed(19)";
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                if (serialData2.Data.Substring(8, 2) == "1A")
                                                                                {
                                                                                    if (Degiskenlerr.dil == "tr-TR")
                                                                                    {
                                                                                        serialResult.Message = "İşlem Başarısız(1A)";
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        serialResult.Message = "Action Failed(1A)";
                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    if (serialData2.Data.Substring(8, 2) == "1B")
                                                                                    {
                                                                                        if (Degiskenlerr.dil == "tr-TR")
                                                                                        {
                                                                                            serialResult.Message = "Okuma Başarısız(1B)";
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            serialResult.Message = "Read Failed(1B)";
                                                                                        }
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        if (serialData2.Data.Substring(8, 2) == "1C")
                                                                                        {
                                                                                            if (Degiskenlerr.dil == "tr-TR")
                                                                                            {
                                                                                                serialResult.Message = "Yazma Başarısız(1C)";
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                serialResult.Message = "Write Failed(1C)";
                                                                                            }
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            if (serialData2.Data.Substring(8, 2) == "1D")
                                                                                            {
                                                                                                if (Degiskenlerr.dil == "tr-TR")
                                                                                                {
                                                                                                    serialResult.Message = "Authentication Başarısız(1D)";
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    serialResult.Message = "Authentication Failed(1D)";
                                                                                                }
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                serialResult.Message =
                                                                        "Transponder Okuma Başarısız";
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                catch
                                {
                                    // An unflagged reply under 10 stripped characters ends here.
                                    // As in the flagged branch, the record and HataliGeldi were
                                    // set before the throw.
                                    serialResult.Message =
                                    "Transponder Okuma Başarısız";
                                }
                            }
                            break;
                        case "A al":
                        // Sharing the label with default means 'A al' is not retried in this
                        // method. TransponderMemory instead treats 'A al' as a signal to resend
                        // its command.
                        default:
                            // Both language branches write the same fixed "-150" record, so it
                            // does not show which status actually arrived. Only the message text
                            // depends on dil.
                            if (Degiskenlerr.dil == "tr-TR")
                            {
                                try
                                {
                                    if (Degiskenlerr.basarisiz_sonuc.Length == 0)
                                    {
                                        Degiskenlerr.basarisiz_sonuc = "Başarısız-150";
                                    }
                                }
                                catch
                                {
                                }
                                serialResult.Message = "İşlem Başarısız-150";
                            }
                            else
                            {
                                try
                                {
                                    if (Degiskenlerr.basarisiz_sonuc.Length == 0)
                                    {
                                        Degiskenlerr.basarisiz_sonuc = "Başarısız-150";
                                    }
                                }
                                catch
                                {
                                }
                                serialResult.Message = "Unsuccessful-150";
                            }
                            // Returns straight from the switch rather than breaking. Unlike the
                            // A500 path, this one sets neither IsSuccess nor HataliGeldi, so a
                            // caller relying on HataliGeldi alone will not see this failure.
                            return serialResult;
                    }
                }
                else return serialResult;
            }
            catch (Exception err)
            {
                // Catches any throw from the timeout, write, read, stripping or cutting steps,
                // including a reply too short for the A501 ID cut. The record gets a "-10-" tag
                // plus the exception message, and IsSuccess is set to false, which undoes the true
                // that A501 set before its cut failed.
                try
                {
                    if (Degiskenlerr.basarisiz_sonuc.Length == 0)
                    {
                        Degiskenlerr.basarisiz_sonuc = "Başarısız-10-" + err.Message;
                    }
                }
                catch
                {
                }
                serialResult.IsSuccess = false;
                Degiskenlerr.HataliGeldi = "1";
                serialResult.Message =
                                    "Transponder Okuma Başarısız";
            }
            // Reached after A501 or A500 breaks out of the switch, or after the catch. Every other
            // path returned earlier.
            return serialResult;
        }
        /// <summary>
        /// Reads the transponder memory. A501 puts a 64-character block in Data and, for Hitag Pro,
        /// a 40-character mode block in Degiskenlerr.pro_transponder_mode. A500 gives a coded
        /// failure, and 'A al' makes the method resend its command. Any other status falls out of
        /// the switch and the loop and returns with Message empty unless the write failed.
        /// </summary>
        public static SerialPortResult<string> TransponderMemory()
        {
            // Clears the shared fields this method can set, and MemoryDegerUcGeldi as well, once
            // before the first attempt. They are not cleared again when the command is resent, so
            // within one call they keep whatever an earlier pass wrote.
            Degiskenlerr.transponder_memory_ondokuz_geldi = "";
            Degiskenlerr.MemoryDegerUcGeldi = "";
            Degiskenlerr.say_ = 0;
            Degiskenlerr.HataliGeldi = "";
            Degiskenlerr.basarisiz_sonuc = "";
            // say_iki counts 'A al' resends within this call. It is a local, unlike say_, which
            // this method resets but never raises.
            int say_iki = 0;
            SerialPortResult<string> serialResult;
            while (true)
            {
                // A new result on each pass drops the previous pass's message, including the
                // write-failed text. Only the last attempt's outcome is returned.
                serialResult = new SerialPortResult<string>();
                serialResult.Message = "";
                try
                {
                    // 25000 is the largest timeout in this class. It is set again before each
                    // resend.
                    SeriPortConstants.SerialPortTimeOutDegistir(25000);
                    SeriPortConstants.FtdiTimeOutDegistir(25000);
                    var yazildiMi = SeriPortConstants.SeriPortYaz(DetayliOkumaYazmaHitag3Komut.TransponderMemory());
                    Thread.Sleep(300);
                    if (!yazildiMi.IsSuccess)
                    {
                        serialResult.Message =
                            "Transponder Oku Komutu Yazılamadı";
                    }
                    var serialData2 = SeriPortConstants.SeriPortOku();
                    // When this guard fails, the else returns at once without resending, even if
                    // earlier passes were 'A al' resends.
                    if (serialData2.IsSuccess && serialData2.Data.IndexOf("\0\r", StringComparison.Ordinal) < 0)
                    {
                        serialData2.Data = serialData2.Data.Replace("p", "").Replace("P", "");
                        // Example: the stripped reply "0000A501" followed by the payload gives
                        // status "A501". The memory block then starts at 8 on unflagged devices
                        // and at 10 on flagged ones.
                        var durumKodu = serialData2.Data.Substring(4, 4);
                        switch (durumKodu)
                        {
                            case "A501":
                                serialResult.Message = "Transponder Okuma Başarılı";
                                serialResult.IsSuccess = true;
                                // Only the exact HitagTip value "Hitag Pro", with its space, reads
                                // the mode block. Every other type gets just the memory block and
                                // leaves pro_transponder_mode as an earlier call set it.
                                if (Degiskenlerr.HitagTip == "Hitag Pro")
                                {
                                    // The mode block starts right after the 64-character memory
                                    // block: 8 + 64 = 72 unflagged, 10 + 64 = 74 flagged. A Hitag
                                    // Pro reply therefore needs at least 112 stripped characters
                                    // unflagged or 114 flagged. A shorter one throws, and the
                                    // catch reports failure.
                                    if (Degiskenlerr.CihazEllaRenPLUSMi == "EVET")
                                    {
                                        Degiskenlerr.pro_transponder_mode = serialData2.Data.Substring(74, 40);
                                    }
                                    else
                                    {
                                        Degiskenlerr.pro_transponder_mode = serialData2.Data.Substring(72, 40);
                                    }
                                    // Position 17 of the mode block: 89 on the stripped reply of a
                                    // non-PLUS device, 91 on a PLUS one. A "0" there marks the
                                    // result with transponder_memory_ondokuz_geldi and HataliGeldi,
                                    // yet IsSuccess stays true and the memory block below is still
                                    // returned.
                                    if (Degiskenlerr.pro_transponder_mode.Substring(17, 1) == "0")
                                    {
                                        Degiskenlerr.transponder_memory_ondokuz_geldi = "1";
                                        Degiskenlerr.HataliGeldi = "1";
                                    }
                                }
                                // For Hitag Pro, a reply long enough for the mode block is long
                                // enough for this cut too. Other types need 72 stripped characters
                                // unflagged or 74 flagged, or the cut throws to the catch, which
                                // sets IsSuccess back to false.
                                if (Degiskenlerr.CihazEllaRenPLUSMi == "EVET")
                                {
                                    serialResult.Data = serialData2.Data.Substring(10, 64);
                                }
                                else
                                {
                                    serialResult.Data = serialData2.Data.Substring(8, 64);
                                }

                                // Leaves the switch. The break at the end of the try body then
                                // leaves the loop, so a success is never resent.
                                break;
                            // A500 uses the same code table, offsets and first-failure record as
                            // in Hitag3IdeOku: the code at 10 when flagged, 8 otherwise, and the
                            // record holds the whole stripped reply. A500 is not resent.
                            case "A500":
                                if (Degiskenlerr.CihazEllaRenPLUSMi == "EVET")
                                {
                                    try
                                    {
                                        try
                                        {
                                            if (Degiskenlerr.basarisiz_sonuc.Length == 0)
                                            {
                                                Degiskenlerr.basarisiz_sonuc = "Başarısız-" + serialData2.Data;
                                            }
                                        }
                                        catch
                                        {
                                        }
                                        Degiskenlerr.HataliGeldi = "1";
                                        // Example on a flagged device: the stripped reply
                                        // "0000A500XX1D" has "1D" at positions 10 and 11, so the
                                        // chain below ends at the authentication-failed text.
                                        if (serialData2.Data.Substring(10, 2) == "00")
                                        {
                                            if (Degiskenlerr.dil == "tr-TR")
                                            {
                                                serialResult.Message = "İşlem Başarısız (00)";
                                            }
                                            else
                                            {
                                                serialResult.Message = "Action Failed (00)";
                                            }
                                        }
                                        else
                                        {
                                            if (serialData2.Data.Substring(10, 2) == "10")
                                            {
                                                if (Degiskenlerr.dil == "tr-TR")
                                                {
                                                    serialResult.Message = "İşlem Başarısız (10)";
                                                }
                                                else
                                                {
                                                    serialResult.Message = "Action Failed (10)";
                                                }
                                            }
                                            else
                                            {
                                                if (serialData2.Data.Substring(10, 2) == "11")
                                                {
                                                    if (Degiskenlerr.dil == "tr-TR")
                                                    {
                                                        serialResult.Message = "Transponder Algılanamadı (11)";
                                                    }
                                                    else
                                                    {
                                                        serialResult.Message = "Tranponder Not Detected (11)";
                                                    }
                                                }
                                                else
                                                {
                                                    if (serialData2.Data.Substring(10, 2) == "12")
                                                    {
                                                        if (Degiskenlerr.dil == "tr-TR")
                                                        {
                                                            serialResult.Message = "Secret Key yanlış (12)";
                                                        }
                                                        else
                                                        {
                                                            serialResult.Message = "Secret Key is Wrong (12)";
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (serialData2.Data.Substring(10, 2) == "13")
                                                        {
                                                            if (Degiskenlerr.dil == "tr-TR")
                                                            {
                                                                serialResult.Message = "İşlem Başarısız(13)";
                                                            }
                                                            else
                                                            {
                                                                serialResult.Message = "Action Failed(13)";
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (serialData2.Data.Substring(10, 2) == "14")
                                                            {
                                                                if (Degiskenlerr.dil == "tr-TR")
                                                                {
                                                                    serialResult.Message = "İşlem Başarısız(14)";
                                                                }
                                                                else
                                                                {
                                                                    serialResult.Message = "Action Failed(14)";
                                                                }
                                                            }
                                                            else
                                                            {
                                                                if (serialData2.Data.Substring(10, 2) == "15")
                                                                {
                                                                    if (Degiskenlerr.dil == "tr-TR")
                                                                    {
                                                                        serialResult.Message = "İşlem Başarısız(15)";
                                                                    }
                                                                    else
                                                                    {
                                                                        serialResult.Message = "Action Failed(15)";
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    if (serialData2.Data.Substring(10, 2) == "16")
                                                                    {
                                                                        if (Degiskenlerr.dil == "tr-TR")
                                                                        {
                                                                            serialResult.Message = "İşlem Başarısız(16)";
                                                                        }
                                                                        else
                                                                        {
                                                                            serialResult.Message = "Action Failed(16)";
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        if (serialData2.Data.Substring(10, 2) == "17")
                                                                        {
                                                                            if (Degiskenlerr.dil == "tr-TR")
                                                                            {
                                                                                serialResult.Message = "İşlem Başarısız(17)";
                                                                            }
                                                                            else
                                                                            {
                                                                                serialResult.Message = "Action Failed(17)";
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            if (serialData2.Data.Substring(10, 2) == "18")
                                                                            {
                                                                                if (Degiskenlerr.dil == "tr-TR")
                                                                                {
                                                                                    serialResult.Message = "İşlem Başarısız(18)";
                                                                                }
                                                                                else
                                                                                {
                                                                                    serialResult.Message = "Action Failed(18)";
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                if (serialData2.Data.Substring(10, 2) == "19")
                                                                                {
                                                                                    if (Degiskenlerr.dil == "tr-TR")
                                                                                    {
                                                                                        serialResult.Message = "İşlem Başarısız(19)";
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        serialResult.Message = "Action Failed(19)";
                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    if (serialData2.Data.Substring(10, 2) == "1A")
                                                                                    {
                                                                                        if (Degiskenlerr.dil == "tr-TR")
                                                                                        {
                                                                                            serialResult.Message = "İşlem Başarısız(1A)";
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            serialResult.Message = "Action Failed(1A)";
                                                                                        }
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        if (serialData2.Data.Substring(10, 2) == "1B")
                                                                                        {
                                                                                            if (Degiskenlerr.dil == "tr-TR")
                                                                                            {
                                                                                                serialResult.Message = "Okuma Başarısız(1B)";
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                serialResult.Message = "Read Failed(1B)";
                                                                                            }
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            if (serialData2.Data.Substring(10, 2) == "1C")
                                                                                            {
                                                                                                if (Degiskenlerr.dil == "tr-TR")
                                                                                                {
                                                                                                    serialResult.Message = "Yazma Başarısız(1C)";
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    serialResult.Message = "Write Failed(1C)";
                                                                                                }
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                if (serialData2.Data.Substring(10, 2) == "1D")
                                                                                                {
                                                                                                    if (Degiskenlerr.dil == "tr-TR")
                                                                                                    {
                                                                                                        serialResult.Message = "Authentication Başarısız(1D)";
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        serialResult.Message = "Authentication Failed(1D)";
                                                                                                    }
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    serialResult.Message =
                                                                        "Transponder Okuma Başarısız";
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch
                                    {
                                        // A flagged reply under 12 stripped characters ends here.
                                        // HataliGeldi and the failure record were already set
                                        // before the code cut threw.
                                        serialResult.Message =
                                    "Transponder Okuma Başarısız";
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        try
                                        {
                                            if (Degiskenlerr.basarisiz_sonuc.Length == 0)
                                            {
                                                Degiskenlerr.basarisiz_sonuc = "Başarısız-" + serialData2.Data;
                                            }
                                        }
                                        catch
                                        {
                                        }
                                        Degiskenlerr.HataliGeldi = "1";
                                        // Example on an unflagged device: the stripped reply
                                        // "0000A5001C" has "1C" at positions 8 and 9, which
                                        // selects the write-failed text.
                                        if (serialData2.Data.Substring(8, 2) == "00")
                                        {
                                            if (Degiskenlerr.dil == "tr-TR")
                                            {
                                                serialResult.Message = "İşlem Başarısız (00)";
                                            }
                                            else
                                            {
                                                serialResult.Message = "Action Failed (00)";
                                            }
                                        }
                                        else
                                        {
                                            if (serialData2.Data.Substring(8, 2) == "10")
                                            {
                                                if (Degiskenlerr.dil == "tr-TR")
                                                {
                                                    serialResult.Message = "İşlem Başarısız (10)";
                                                }
                                                else
                                                {
                                                    serialResult.Message = "Action Failed (10)";
                                                }
                                            }
                                            else
                                            {
                                                if (serialData2.Data.Substring(8, 2) == "11")
                                                {
                                                    if (Degiskenlerr.dil == "tr-TR")
                                                    {
                                                        serialResult.Message = "Transponder Algılanamadı (11)";
                                                    }
                                                    else
                                                    {
                                                        serialResult.Message = "Tranponder Not Detected (11)";
                                                    }
                                                }
                                                else
                                                {
                                                    if (serialData2.Data.Substring(8, 2) == "12")
                                                    {
                                                        if (Degiskenlerr.dil == "tr-TR")
                                                        {
                                                            serialResult.Message = "Secret Key yanlış (12)";
                                                        }
                                                        else
                                                        {
                                                            serialResult.Message = "Secret Key is Wrong (12)";
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (serialData2.Data.Substring(8, 2) == "13")
                                                        {
                                                            if (Degiskenlerr.dil == "tr-TR")
                                                            {
                                                                serialResult.Message = "İşlem Başarısız(13)";
                                                            }
                                                            else
                                                            {
                                                                serialResult.Message = "Action Failed(13)";
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (serialData2.Data.Substring(8, 2) == "14")
                                                            {
                                                                if (Degiskenlerr.dil == "tr-TR")
                                                                {
                                                                    serialResult.Message = "İşlem Başarısız(14)";
                                                                }
                                                                else
                                                                {
                                                                    serialResult.Message = "Action Failed(14)";
                                                                }
                                                            }
                                                            else
                                                            {
                                                                if (serialData2.Data.Substring(8, 2) == "15")
                                                                {
                                                                    if (Degiskenlerr.dil == "tr-TR")
                                                                    {
                                                                        serialResult.Message = "İşlem Başarısız(15)";
                                                                    }
                                                                    else
                                                                    {
                                                                        serialResult.Message = "Action Failed(15)";
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    if (serialData2.Data.Substring(8, 2) == "16")
                                                                    {
                                                                        if (Degiskenlerr.dil == "tr-TR")
                                                                        {
                                                                            serialResult.Message = "İşlem Başarısız(16)";
                                                                        }
                                                                        else
                                                                        {
                                                                            serialResult.Message = "Action Failed(16)";
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        if (serialData2.Data.Substring(8, 2) == "17")
                                                                        {
                                                                            if (Degiskenlerr.dil == "tr-TR")
                                                                            {
                                                                                serialResult.Message = "İşlem Başarısız(17)";
                                                                            }
                                                                            else
                                                                            {
                                                                                serialResult.Message = "Action Failed(17)";
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            if (serialData2.Data.Substring(8, 2) == "18")
                                                                            {
                                                                                if (Degiskenlerr.dil == "tr-TR")
                                                                                {
                                                                                    serialResult.Message = "İşlem Başarısız(18)";
                                                                                }
                                                                                else
                                                                                {
                                                                                    serialResult.Message = "Action Failed(18)";
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                if (serialData2.Data.Substring(8, 2) == "19")
                                                                                {
                                                                                    if (Degiskenlerr.dil == "tr-TR")
                                                                                    {
                                                                                        serialResult.Message = "İşlem Başarısız(19)";
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        serialResult.Message = "Action Failed(19)";
                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    if (serialData2.Data.Substring(8, 2) == "1A")
                                                                                    {
                                                                                        if (Degiskenlerr.dil == "tr-TR")
                                                                                        {
                                                                                            serialResult.Message = "İşlem Başarısız(1A)";
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            serialResult.Message = "Action Failed(1A)";
                                                                                        }
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        if (serialData2.Data.Substring(8, 2) == "1B")
                                                                                        {
                                                                                            if (Degiskenlerr.dil == "tr-TR")
                                                                                            {
                                                                                                serialResult.Message = "Okuma Başarısız(1B)";
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                serialResult.Message = "Read Failed(1B)";
                                                                                            }
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            if (serialData2.Data.Substring(8, 2) == "1C")
                                                                                            {
                                                                                                if (Degiskenlerr.dil == "tr-TR")
                                                                                                {
                                                                                                    serialResult.Message = "Yazma Başarısız(1C)";
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    serialResult.Message = "Write Failed(1C)";
                                                                                                }
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                if (serialData2.Data.Substring(8, 2) == "1D")
                                                                                                {
                                                                                                    if (Degiskenlerr.dil == "tr-TR")
                                                                                                    {
                                                                                                        serialResult.Message = "Authentication Başarısız(1D)";
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        serialResult.Message = "Authentication Failed(1D)";
                                                                                                    }
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    serialResult.Message =
                                                                        "Transponder Okuma Başarısız";
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch
                                    {
                                        // An unflagged reply under 10 stripped characters ends
                                        // here with the generic text. The failure record written
                                        // above is kept.
                                        serialResult.Message =
                                    "Transponder Okuma Başarısız";
                                    }
                                }

                                // After this break, the break at the end of the try body leaves
                                // the loop, so the A500 failure is returned without a resend.
                                break;
                            case "A al":
                                // say_iki starts at 0 and rises by one on each 'A al'. Replies at
                                // counts 0 to 4 resend the command, five resends in all, and a
                                // sixth 'A al' in a row returns failure. At most six commands are
                                // sent per call.
                                if (say_iki == 5)
                                {
                                    try
                                    {
                                        if (Degiskenlerr.basarisiz_sonuc.Length == 0)
                                        {
                                            Degiskenlerr.basarisiz_sonuc = "Başarısız-5";
                                        }
                                    }
                                    catch
                                    {
                                    }
                                    // On this path only the "-5" record and the read-failed text
                                    // mark the failure. HataliGeldi is not set, and IsSuccess is
                                    // left as the fresh result has it.
                                    serialResult.Message =
                                    "Transponder Okuma Başarısız";
                                    return serialResult;
                                }
                                say_iki = say_iki + 1;
                                // continue skips the break at the end of the loop body and starts
                                // a new pass, which builds a fresh result and resets the timeouts.
                                continue;
                        }
                    }
                    else return serialResult;
                }
                catch (Exception err)
                {
                    // Unlike Hitag3IdeOku, the record here is "Başarısız-" plus the exception
                    // message without the "-10-" tag, so the two methods' exception records can be
                    // told apart. IsSuccess is set to false, undoing a true set by A501 before its
                    // cut failed.
                    try
                    {
                        if (Degiskenlerr.basarisiz_sonuc.Length == 0)
                        {
                            Degiskenlerr.basarisiz_sonuc = "Başarısız-" + err.Message;
                        }
                    }
                    catch
                    {
                    }
                    serialResult.IsSuccess = false;
                    Degiskenlerr.HataliGeldi = "1";
                    serialResult.Message =
                                    "Transponder Okuma Başarısız";
                }
                // Every pass that is not an 'A al' resend reaches this break. That includes
                // statuses the switch does not list, which fall through with Message empty (or the
                // write-failed text) and IsSuccess as the fresh result has it.
                break;
            }
            return serialResult;
        }
    }
}
