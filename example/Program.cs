// Usage: Example <service base address, ending in '/'> <PCB id> <level 8 password>
using System;
using System.Text;
using Jaltelio.Common.CommonCore.Configuration;
using Jaltelio.Common.Hardware.WaterMeter.Genesis.GenesisPwd;

// The address must end in '/', because ServiceUrls appends each call's path straight onto BaseUrl.
ServiceUrls.BaseUrl = args[0];
string pcbId = args[1];

bool ok = MeterPwdHandlerDb.RequestPwdFileFromDb(pcbId, out MeterPwdDb container);
Console.WriteLine($"RequestPwdFileFromDb: {ok}; file ident {container.PasswordFileIdent}, key set {container.KeySetId}, {container.ListOfHashes.Count} hashes");

// The level 8 password goes in as UTF-8 bytes at the end of the fetched container's password list,
// which the handler is expected to store whole.
container.ListOfPasswords.Add(Encoding.UTF8.GetBytes(args[2]));
Console.WriteLine($"SetPwdFromSkeletonToLvl8inDd: {MeterPwdHandlerDb.SetPwdFromSkeletonToLvl8inDd(pcbId, container)}");

ok = MeterPwdHandlerDb.GetPasswordFromDb(pcbId, out string password);
Console.WriteLine($"GetPasswordFromDb: {ok}; password {password}");
