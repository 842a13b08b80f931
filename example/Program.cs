using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EllaRen.Core.Models;
using EllaRen.SeriPort;
using EllaRen.SeriPort.Modules;
using EllaRen.SeriPort.Modules.Transponder;
using EllaRen.SeriPort.Modules.Transponder.DetayliOkuma;

// The stand-in board: each command goes to standard output, and the next line of standard input
// is its reply (none once input has run out).
FTDI.BagliCihazlar.Add(new FTDI.FT_DEVICE_INFO_NODE { ID = 0x04037B70, Type = FTDI.FT_DEVICE.FT_DEVICE_232R, SerialNumber = "ER000001" });
FTDI.Kart = komut =>
{
    Console.WriteLine("> " + komut);
    return Console.ReadLine();
};

// Each job gets the arguments left after Name=value settings are taken out, in order;
// WriteBlockPcf7935 expects havePassword, password, then the blocks.
var isler = new Dictionary<string, Func<string[], SerialPortResult>>
{
    ["SeriNoCek"] = a => MainBoardTransactions.SeriNoCek(),
    ["RandomCek"] = a => MainBoardTransactions.RandomCek(),
    ["SeriportBaglantiKes"] = a => MainBoardTransactions.SeriportBaglantiKes(),
    ["MainboardModulOnorOff"] = a => MainBoardTransactions.MainboardModulOnorOff(Enum.Parse<MainBoardModule>(a[0]), bool.Parse(a[1]), bool.Parse(a[2])),
    ["TransponderOku"] = a => TransponderTrasections.TransponderOku(),
    ["TransponderBul"] = a => TransponderTrasections.TransponderBul(),
    ["DefineTransponder"] = a => TransponderTrasections.DefineTransponder(a[0]),
    ["PaketSorgula"] = a => DetayliOkumaYazmaHitag3.PaketSorgula(a[0]),
    ["Hitag3IdeOku"] = a => DetayliOkumaYazmaHitag3.Hitag3IdeOku(),
    ["TransponderMemory"] = a => DetayliOkumaYazmaHitag3.TransponderMemory(),
    ["ReadPcf7935"] = a => DetayliOkumaYazmaPhilips7935.ReadPcf7935(),
    ["WriteBlockPcf7935"] = a => DetayliOkumaYazmaPhilips7935.WriteBlockPcf7935(a.Skip(2).ToList(), bool.Parse(a[0]), a[1]),
    ["WriteBlockBytePcf7935"] = a => DetayliOkumaYazmaPhilips7935.WriteBlockBytePcf7935(a.Skip(3).ToList(), bool.Parse(a[0]), a[1], byte.Parse(a[2])),
    ["ChallengeResponse"] = a => DetayliOkumaYazmaPhilips7935.ChallengeResponse(a[0]),
};

// With no job, or an unknown one, the job names are listed and the exit code is 1.
if (args.Length == 0 || !isler.ContainsKey(args[0]))
{
    Console.WriteLine("Jobs: " + string.Join(", ", isler.Keys));
    return 1;
}

var degiskenler = typeof(Degiskenlerr).GetFields();
var argumanlar = new List<string>();
foreach (var arg in args.Skip(1))
{
    var esittir = arg.IndexOf('=');
    // Name=value sets the public Degiskenlerr field of that name before the job runs, converted to
    // the field's type; unknown names, and arguments starting with '=', stay positional.
    var alan = esittir > 0 ? degiskenler.FirstOrDefault(f => f.Name == arg.Substring(0, esittir)) : null;
    if (alan == null) argumanlar.Add(arg);
    else alan.SetValue(null, Convert.ChangeType(arg.Substring(esittir + 1), alan.FieldType));
}

var res = isler[args[0]](argumanlar.ToArray());
Console.WriteLine("IsSuccess: " + res.IsSuccess);
Console.WriteLine("Message: " + res.Message);
// Read by reflection, so a result with no Data property prints an empty value.
var data = res.GetType().GetProperty("Data")?.GetValue(res);
Console.WriteLine("Data: " + data);
if (data is Transponder)
    foreach (var ozellik in data.GetType().GetProperties())
        Console.WriteLine("  " + ozellik.Name + ": " + Yazi(ozellik.GetValue(data)));
foreach (var alan in degiskenler)
{
    var deger = alan.GetValue(null);
    // Fields still null, empty or integer zero are left out.
    if (deger != null && !deger.Equals("") && !deger.Equals(0)) Console.WriteLine(alan.Name + ": " + deger);
}
return 0;

static string Yazi(object deger)
{
    // Byte arrays print as hex; strings are kept out of the list branch because they are
    // IEnumerable of characters.
    if (deger is byte[] baytlar) return Convert.ToHexString(baytlar);
    if (deger is IEnumerable liste && !(deger is string)) return string.Join(", ", liste.Cast<object>());
    return Convert.ToString(deger);
}
