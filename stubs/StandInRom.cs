// Stand-in cartridge image. The genuine image cannot be had here, and the editor's signatures
// are placeholders (src/Form1.Patterns.cs), so this builds a small image of its own, laid out
// from the offsets the editor reads and writes, with each placeholder signature once at its own
// anchor and a value of this file's choosing at every field, encoded as the editor encodes it.
//   dotnet run stubs/StandInRom.cs -- <out path> [--japan] [--improvement] [--bug-fixed]
// --japan: the Japanese header; --improvement: the improvement pack's header, with the
// infinite-nitro word at +31; --bug-fixed: CPU bike 6 has a plain speed instead of the marker.
using System;
using System.IO;

public static class StandInRom
{
    // The anchors: where each signature starts.
    public const int AccelTopSpeed = 0x1000, NitroBoost = 0x1600, MultiplierWeapons = 0x1800;
    public const int StartingMoneyLevel = 0x1f7e + 60, InfNitro = 0x2000, BikeColor = 0x2040;
    public const int Music = 0x2080, CpuTempSpeed = 0x20C0, PrizeMoney = 0x2100, RepairFine = 0x2140;
    public const int WalkingSpeed = 0x2180, BikeCrashDistance = 0x21C0, BikeDamage = 0x2200;
    public const int PlayerHealth = 0x2240, NoCopsRacing = 0x2280, StraightTracks = 0x22C0, MasterCode = 0x2300;

    public static void Main(string[] args)
    {
        Write(args[0], Array.IndexOf(args, "--japan") > 0, Array.IndexOf(args, "--improvement") > 0,
            Array.IndexOf(args, "--bug-fixed") > 0);
    }

    public static void Write(string path, bool japan, bool improvement, bool bugFixed)
    {
        byte[] rom = new byte[0x2400];
        Action<int, int> put = (at, value) => rom[at] = (byte)value;
        Action<int, int> word = (at, value) => { rom[at] = (byte)(value >> 8); rom[at + 1] = (byte)value; };
        Action<int, string> text = (at, s) => { for (int i = 0; i < s.Length; i++) rom[at + i] = (byte)s[i]; };

        text(390, japan ? "0614" : "0496");
        if (improvement)
            text(300, "IMPR");
        int[] anchors = { AccelTopSpeed, InfNitro, NitroBoost, BikeColor, Music, CpuTempSpeed, PrizeMoney,
            MultiplierWeapons, StartingMoneyLevel, RepairFine, WalkingSpeed, BikeCrashDistance, BikeDamage,
            PlayerHealth, NoCopsRacing, StraightTracks, MasterCode };
        for (int n = 0; n < anchors.Length; n++)
        {
            put(anchors[n], 0xA7); put(anchors[n] + 1, 0x3C); put(anchors[n] + 2, 0x51); put(anchors[n] + 3, n + 1);
        }

        int a = AccelTopSpeed;
        int[] accel = { 34, 26, 21, 18, 15, 12 }, speed = { 47, 62, 78, 92, 104, 120 };
        for (int i = 0; i < 6; i++)
        {
            put(a - 47 + 2 * i, accel[i]);
            word(a - 36 + 2 * i, speed[i] * 100);
        }
        put(a - 409, 24); put(a - 407, 32); put(a - 406, 6); put(a - 403, 192); put(a - 399, 5);
        // Thirteen opponent entries 38 bytes apart: gears minus one, then the top speed 23 bytes on.
        // The tenth is the WT2000's.
        for (int i = 0; i < 13; i++)
        {
            put(a + 331 + 38 * i, i == 9 ? 5 : 4);
            word(a + 354 + 38 * i, (130 + 5 * i) * 100);
        }
        if (!bugFixed)
            word(a + 544, 0x272c);
        int[] cpuHealth = { 3, 4, 5, 6, 8, 8, 8, 9, 9, 9 };
        for (int i = 0; i < 10; i++)
            word(a - 1562 + 16 * i, cpuHealth[i] * 256);

        int nb = NitroBoost;
        word(nb - 545, 0x2540); put(nb - 137, 0xE6); word(nb + 83, 0x9242); word(nb + 227, 0x33C0);
        word(InfNitro + (improvement ? 31 : 17), 0x5379);
        word(BikeColor + 23, 0x4E71); word(BikeColor + 25, 0x4E71); put(BikeColor + 27, 0x70); put(BikeColor + 28, 3);
        for (int i = 0; i < 5; i++)
            put(Music - 23 + 2 * i, i + 1);
        put(CpuTempSpeed + 5, 180);
        for (int i = 0; i < 15; i++)
            put(PrizeMoney + 7 + 2 * i, 100 + 10 * i);
        for (int i = 0; i < 5; i++)
            put(MultiplierWeapons - 67 + 2 * i, i + 1);
        put(MultiplierWeapons + 1194, 0x10);
        word(StartingMoneyLevel - 60, 100); put(StartingMoneyLevel + 5, 2);
        put(RepairFine + 6, 3); put(RepairFine - 18, 2);
        word(WalkingSpeed - 2, 2500);
        put(BikeCrashDistance + 6, 12); put(BikeCrashDistance + 16, 12);
        put(BikeDamage + 11, 0xE6);
        put(PlayerHealth - 47, 11); put(PlayerHealth - 15, 72);
        word(NoCopsRacing + 6, 0x6A00);
        word(StraightTracks + 7, 0x13C0);
        File.WriteAllBytes(path, rom);
    }
}
