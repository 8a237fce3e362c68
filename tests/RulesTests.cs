/*
 * Tests when Subframe.sameSettings treats two subframe descriptions as alike, and how IniFiles
 * writes and reads Compare's settings. Each test runs in a Workspace whose fresh folder is
 * Compare.path, so the Settings.ini it writes and loads stays its own.
 */
using System.IO;
using System.Reflection;
using Xunit;

namespace LTE_Bitstream_Verification.Tests
{
    public class RulesTests : Workspace
    {
        static Subframe Settings(int mod = 0, bool scr = true, int uid = 0, int ant = 0, int pcs = 0, int layers = 2)
        {
            // Every argument but the six named settings is fixed, so each assertion differs only
            // in the settings it names.
            return new Subframe("x.dat", 0, mod, 1, 1500, 0, 304000, 2, scr, uid, ant, pcs, layers, 0, false, 0);
        }

        [Fact]
        public void SameSettings_ComparesOnlyWhatApplies()
        {
            Assert.True(Settings().sameSettings(Settings()));
            Assert.False(Settings().sameSettings(Settings(mod: 1)));

            // A file without settings matches anything.
            Subframe unknown = Bits(new Compare(), "plain.txt", "01", 1);
            // Rebuilt from the path alone, this Subframe has no settings, and the next two lines
            // try it on each side of the comparison.
            unknown = new Subframe(unknown.File);
            Assert.True(unknown.sameSettings(Settings(mod: 1)));
            Assert.True(Settings(mod: 1).sameSettings(unknown));

            // The UE ID counts only with scrambling.
            Assert.False(Settings(uid: 1).sameSettings(Settings(uid: 2)));
            Assert.True(Settings(scr: false, uid: 1).sameSettings(Settings(scr: false, uid: 2)));

            // Precoding counts only with MIMO, layers only with spatial multiplexing.
            Assert.True(Settings(pcs: 0).sameSettings(Settings(pcs: 1)));
            Assert.False(Settings(ant: 1, pcs: 0).sameSettings(Settings(ant: 1, pcs: 1)));
            Assert.True(Settings(ant: 1, pcs: 1, layers: 2).sameSettings(Settings(ant: 1, pcs: 1, layers: 4)));
            Assert.False(Settings(ant: 1, pcs: 0, layers: 2).sameSettings(Settings(ant: 1, pcs: 0, layers: 4)));
        }

        [Fact]
        public void IniFiles_KeysIgnoreCaseAndBadValuesKeepTheOld()
        {
            File.WriteAllText(Path.Combine(dir, "Settings.ini"), "; comment\nsimtimeout=500\nMeasTimeout=abc\nGENFREQUENCY=2140\n");
            Compare comp = new Compare();

            Assert.True(IniFiles.loadSettingsFromIni(comp));
            Assert.Equal(500, comp.simTimeout);
            // The value abc does not parse, so measTimeout keeps the 20 that a new Compare starts
            // with.
            Assert.Equal(20, comp.measTimeout);
            Assert.Equal(2140, comp.genFrequency);
        }

        [Fact]
        public void IniFiles_SaveThenLoadGivesTheSameValues()
        {
            Compare saved = new Compare();
            FieldInfo[] settings = typeof(Compare).GetFields(BindingFlags.Public | BindingFlags.Instance);
            for (int i = 0; i < settings.Length; i++)
            {
                FieldInfo f = settings[i];
                // Every public field is moved off its default so the round trip proves it is
                // saved: ints gain i + 1, bools flip, and the rest get a string naming the field.
                if (f.FieldType == typeof(int)) f.SetValue(saved, (int)f.GetValue(saved) + i + 1);
                else if (f.FieldType == typeof(bool)) f.SetValue(saved, !(bool)f.GetValue(saved));
                else f.SetValue(saved, "TCPIP0::" + f.Name + "::SOCKET");
            }
            IniFiles.saveSettingsToIni(saved);

            Compare loaded = new Compare();
            Assert.True(IniFiles.loadSettingsFromIni(loaded));
            foreach (FieldInfo f in settings)
                Assert.Equal(f.GetValue(saved), f.GetValue(loaded));
        }
    }
}
