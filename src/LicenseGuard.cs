/*
 * Enforces a signed license for the BepInEx plugin in this assembly, shutting the game down when
 * the license is absent, expired, bound to another machine or altered. GetPluginKey reads the
 * plugin's VerifyKeyAttribute once on Unity's main thread, which decides whether a license is
 * required and checks the assembly hash. Initialize then loads the license file and starts a
 * coroutine that validates at startup and repeats every RefreshIntervalSeconds on a thread-pool
 * worker. ValidateLicense unmasks the decoded license, checks its time window and verifies an RSA
 * signature over the machine fingerprint plus body. It updates the shared licenseState and
 * licensePayload, which GetLicenseState and GetLicensePayload expose.
 */
using BepInEx;
using BepInEx.Bootstrap;
using BepInEx.Logging;
using KeyManager;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using UnityEngine;

internal static partial class LicenseGuard
{
    /// <summary>
    /// Verifies the first 512 bytes of a license as a PKCS#1 SHA-256 signature; the exponent AQAB
    /// is 65537.
    /// </summary>
    private static readonly RSAParameters PublicKey =
        new()
        {
            Modulus = Convert.FromBase64String(
                """
                w3/t+XpWkcwocwvR1yqqSyLCYhDtZS5LqXlagdG7nKMNdlBM0alPBjzpUbWm/Cr/51M+5Gj5QYfWUmiGZmdjtf1MQsoSc
                Rn1AFyMJ+hbiI3YllPi5YmRlEqcT5WVA/3LlK0SZEEvAhsevQcqnXgXrJBgUEzDxf832J1rgAn8i8F6QtNz4ajLB767cz+i
                Ifu3dlidp1yBpbybOv4wiXkKhKMEz0rSlSI7LUaZiYsu7HhXLYaC44h+mWpZ+EoXcloY8wYOZ6/ch4sswgGTClJhqTWRz26
                SCybuReEnAt1wuU54a9FZCrxklpFejiSMK4ErY8jbw0y4ILUdewXFPgobz8djZ1ZLYoLpJa8V7CXjhUItPEa3DKilbAKoQf
                v1t/pY+bv6xCFDpDy3eNbkBRq1rpy3edBX0VivEBSzZuidtYq5vXjLWp+KC1EQotgQ9Yf1VzTcvqfuVuUOdKQ6gCcg/CaQt
                y2c1i872to3rACaTg2ubwnD1IBXZxgi8CrnsxudE
                """
            ),
            Exponent = Convert.FromBase64String("AQAB"),
        };

    /// <summary>
    /// Also the minimum remaining lifetime of a timed license: one whose expiry lies within 3000
    /// seconds of now is reported Expired.
    /// </summary>
    private const int RefreshIntervalSeconds = 3000;

    private static readonly string LicenseDirectory;
    private static readonly long BuildTimestamp;
    /// <summary>
    /// 0 after a failed check, 2 after a passing one, 3 while a replacement license is requested at
    /// startup; GetLicenseState reports it only when a license is required.
    /// </summary>
    private static int licenseState;
    /// <summary>
    /// Integer form of the attribute's LicenseMode; any non-zero value requires a license even off
    /// a dedicated server.
    /// </summary>
    private static int licenseMode;
    private static bool licenseRequired;
    private static bool isDedicatedServer;
    private static string pluginVersion;
    private static ManualLogSource logSource;
    private static string modName;
    private static uint? machineFingerprint;
    private static byte[] licenseDigestBase;
    private static byte[] licenseDigest;
    private static string licenseText;
    /// <summary>
    /// Set after each refresh; GetLicenseState shuts down once more than 6000 seconds, twice the
    /// refresh interval, pass without one.
    /// </summary>
    private static DateTime lastLicenseCheck;
    private static byte[] licensePayload;

    private static ManualLogSource Log
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            // Building the source name reads ModName, which may run GetPluginKey on the main
            // thread first.
            return logSource ?? (logSource = BepInEx.Logging.Logger.CreateLogSource(Module.gk<string>(1162806964) + ModName));
        }
    }

    private static string ModName
    {
        get
        {
            // GetPluginKey reads Unity components, so it is marshalled onto the main thread; its
            // result is cached in modName.
            return modName ??= (string)ThreadingHelper.SynchronizingObject.Invoke(new Func<string>(GetPluginKey), Array.Empty<object>());
        }
    }

    private static uint MachineFingerprint
    {
        get
        {
            if (machineFingerprint.HasValue)
            {
                return machineFingerprint.Value;
            }

            // Any change in these values, including the command line or working directory, changes
            // the fingerprint and so invalidates a license signed for the old one.
            var obj = SHA256.Create();
            var source = new string[]
                {
                    Environment.Version?.ToString(),
                    Environment.CommandLine,
                    Environment.CurrentDirectory,
                    Environment.MachineName,
                    Environment.ProcessorCount.ToString(),
                    Environment.SystemDirectory,
                    Environment.UserName,
                    Environment.OSVersion?.ToString(),
                    Environment.UserDomainName
                };
            // Takes four bytes starting at offset 7 of the 32-byte digest, in the machine's byte
            // order, and caches them.
            machineFingerprint = BitConverter.ToUInt32(obj.ComputeHash(Encoding.UTF8.GetBytes(string.Concat(source))).ToArray(), 7);
            return machineFingerprint.Value;
        }
    }

    private static string LicenseFilePath
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return LicenseDirectory + Path.DirectorySeparatorChar + ModName.Replace(Module.gl<string>(-321984002), Module.gk<string>(-286237474)) + Module.gl<string>(944054514);
        }
    }

    private static byte[] LicenseDigest
    {
        get
        {
            // Computed once on the main thread; needs licenseDigestBase, which GetPluginKey fills.
            return licenseDigest ??= (byte[])ThreadingHelper.SynchronizingObject.Invoke(new Func<byte[]>(ComputeLicenseDigest), Array.Empty<object>());
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void LogLicenseFailure()
    {
        Log.LogFatal(Module.gm<string>(-811832997));
    }

    private static void FailLicense()
    {
        // The fatal message is written a frame later by the coroutine, while Shutdown is scheduled
        // at once.
        ThreadingHelper.Instance.StartCoroutine(CreateLogFatalRoutine());
        Shutdown();
    }

    private static bool IsRunningDedicated()
    {
        // Builds a fresh ZNet only to ask IsDedicated; GetLicenseState compares the answer with
        // licenseRequired.
        return new ZNet().IsDedicated();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static object GetPlatformUserHandle()
    {
        // Reads a static field of a type found by name, then calls a non-public instance property
        // getter on it; the Xbox paths below pass the result along.
        object manager = Type.GetType(Module.gn<string>(-1180830697)).GetField(Module.gn<string>(1437843745), BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(null);
        return manager.GetType().GetProperty(Module.gm<string>(170302854), BindingFlags.Instance | BindingFlags.NonPublic).GetGetMethod(true).Invoke(manager, Array.Empty<object>());
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static string GetPlatformUserId()
    {
        if (PrivilegeManager.GetCurrentPlatform() == PrivilegeManager.Platform.Xbox)
        {
            // The second element stands in for an out parameter; reflection writes the value back
            // into the array, so arguments[1] holds the id after Invoke.
            object[] arguments = { GetPlatformUserHandle(), 0ul };
            Type.GetType(Module.gj<string>(978607029)).GetMethod(Module.gm<string>(2133419447)).Invoke(null, arguments);
            return arguments[1].ToString();
        }

        // Outside Xbox the inner call's result is the argument of the outer call, whose ulong
        // result is the id.
        ulong userId = (ulong)Type.GetType(Module.gj<string>(939937587)).GetMethod(Module.gn<string>(1883987640)).Invoke(null, new object[]
        {
            Type.GetType(Module.gj<string>(1392922479)).GetMethod(Module.gm<string>(621747950), BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, Array.Empty<object>())
        });
        return userId.ToString();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static string GetPlatformUserName()
    {
        if (PrivilegeManager.GetCurrentPlatform() == PrivilegeManager.Platform.Xbox)
        {
            byte[] buffer = new byte[101];
            // The 101-byte buffer and the last element are filled by the call; the length read
            // from arguments[4] is reduced by one before decoding.
            object[] arguments = { GetPlatformUserHandle(), 3u, Activator.CreateInstance(Type.GetType(Module.gk<string>(-1761364921)), new object[] { buffer.Length }), buffer, null };
            Type.GetType(Module.gm<string>(-157075763)).GetMethod(Module.gl<string>(-1503316983)).Invoke(null, arguments);
            return Encoding.UTF8.GetString(buffer, 0, (int)arguments[4].GetType().GetMethod(Module.gl<string>(-1459142374)).Invoke(arguments[4], Array.Empty<object>()) - 1);
        }

        return Type.GetType(Module.gm<string>(-1013990026)).GetMethod(Module.gj<string>(1257579432)).Invoke(null, new object[]
        {
            Type.GetType(Module.gk<string>(376845930)).GetMethod(Module.gl<string>(2114456446)).Invoke(null, new object[]
            {
                Type.GetType(Module.gk<string>(-1787447930)).GetMethod(Module.gn<string>(-905641169), BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, Array.Empty<object>())
            })
        }).ToString();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void Initialize()
    {
        // Any exception, including a failed file read, is logged and ends in FailLicense.
        try
        {
            if (isDedicatedServer)
            {
                new FejdStartup().ParseServerArguments();
            }
            else if (PrivilegeManager.GetCurrentPlatform() == PrivilegeManager.Platform.Steam)
            {
                Type.GetType(Module.gm<string>(-1382724136)).GetMethod(Module.gl<string>(1256920460)).Invoke(null, Array.Empty<object>());
            }

            // A missing file leaves an empty string, which decodes to zero bytes, so the first
            // validation returns Invalid.
            licenseText = File.Exists(LicenseFilePath) ? File.ReadAllText(LicenseFilePath) : "";
            ThreadingHelper.Instance.StartCoroutine(CreateDelayedStartupRoutine());
        }
        catch (Exception e)
        {
            Log.LogError(e.Message);
            FailLicense();
        }
    }

    internal static Action GetStartupAction()
    {
        // Hands out Shutdown itself as a delegate.
        return Shutdown;
    }

    private static void Shutdown()
    {
        // Asks Unity to quit next frame and, as a fallback, starts the 15-second exit routine on
        // the plugin owned by this assembly.
        ThreadingHelper.Instance.StartCoroutine(CreateQuitRoutine());
        Assembly assembly = Assembly.GetExecutingAssembly();
        ThreadingHelper.SynchronizingObject.Invoke(new Func<Coroutine>(() => Chainloader.ManagerObject.GetComponents<BaseUnityPlugin>().First(plugin => plugin.GetType().Assembly == assembly).StartCoroutine(CreateExitRoutine())), Array.Empty<object>());
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void LogValidationResult(ValidationResult result)
    {
        // Each failure kind gets its own fatal message; Valid and Invalid share the default one.
        string message;
        ManualLogSource log = Log;
        switch (result)
        {
            case ValidationResult.Expired:
                message = Module.gn<string>(-163417199);
                break;
            case ValidationResult.Missing:
                message = Module.gk<string>(1006308910);
                break;
            case ValidationResult.Tampered:
                message = Module.gl<string>(-2033412291);
                break;
            case ValidationResult.NotYetValid:
                message = Module.gm<string>(-977254969);
                break;
            default:
                message = Module.gl<string>(770999761);
                break;
        }

        log.LogFatal(message);
    }

    private static void ValidateOnStartup()
    {
        try
        {
            // Without a required license the state is set to 2 at once, so the startup coroutine
            // continues.
            if (!licenseRequired)
            {
                licenseState = 2;
                return;
            }

            if (ValidateLicense(licenseText) == ValidationResult.Valid)
            {
                return;
            }

            // A stored license that did not pass leads to a new request; if none arrives the game
            // shuts down as Missing.
            licenseState = 3;
            string license = RequestLicense();
            if (license != null)
            {
                ApplyLicense(license);
                return;
            }

            LogValidationResult(ValidationResult.Missing);
            Shutdown();
        }
        catch
        {
            Shutdown();
            throw;
        }
    }

    private static void RefreshLicense()
    {
        // A fetched license replaces the check; otherwise the stored text is rechecked and only
        // Expired, Missing, Tampered or NotYetValid end the game, while Invalid does not.
        if (licenseRequired)
        {
            string license = RequestLicense();
            if (license != null)
            {
                ApplyLicense(license);
            }
            else
            {
                ValidationResult result = ValidateLicense(licenseText);
                if (result != ValidationResult.Valid && result != ValidationResult.Invalid)
                {
                    LogValidationResult(ValidationResult.Missing);
                    Shutdown();
                }
            }
        }

        // Runs even when nothing was required, keeping GetLicenseState's 6000-second limit from
        // firing.
        lastLicenseCheck = DateTime.Now;
    }

    private static void ApplyLicense(string license)
    {
        ValidationResult result = ValidateLicense(license);
        // Invalid is tolerated here as in RefreshLicense; every other failure is logged and shuts
        // down.
        if (result != ValidationResult.Valid && result != ValidationResult.Invalid)
        {
            LogValidationResult(result);
            Shutdown();
        }
    }

    public static int GetLicenseState()
    {
        int result = 0;
        if (DateTime.Now > lastLicenseCheck.AddSeconds(6000.0))
        {
            Shutdown();
        }

        // Shuts down if the required mode has changed since GetPluginKey, for example when
        // dedicated status differs.
        bool required = IsRunningDedicated() || licenseMode != 0;
        if (required != licenseRequired)
        {
            Shutdown();
        }

        result = licenseRequired ? licenseState : 2;
        return result;
    }

    public static byte[] GetLicensePayload()
    {
        return licensePayload;
    }

    private static ValidationResult ValidateLicense(string a)
    {
        // Layout: 512 signature bytes, then a body masked with a 4-byte key; 1048 is 512 plus the
        // 536 fixed body bytes.
        byte[] array = Convert.FromBase64String(a);
        if (array.Length < 1048)
        {
            licenseState = 0;
            return ValidationResult.Invalid;
        }

        byte[] array2 = array.Take(512).ToArray();
        byte[] array3 = array.Skip(512).ToArray();
        byte[] array4 = new byte[4];
        // The key XOR-folds the signature: key[k] is the XOR of signature bytes k, k+4, k+8 and so
        // on; the body is then XORed with key[i mod 4].
        for (int i = 0; i < 512; i++)
        {
            array4[i & 3] ^= array2[i];
        }

        for (int i = 0; i < array3.Length; i++)
        {
            array3[i] ^= array4[i & 3];
        }

        // Body bytes 0 to 3 hold the expiry in Unix seconds, bytes 532 to 535 the payload length,
        // and the payload starts at 536.
        uint num = BitConverter.ToUInt32(array3, 0);
        DateTimeOffset utcNow = DateTimeOffset.UtcNow;
        long num2 = utcNow.ToUnixTimeSeconds();
        int payloadLength = BitConverter.ToInt32(array3, 532);
        if (array.Length < 536 + payloadLength)
        {
            licenseState = 0;
            return ValidationResult.Invalid;
        }

        // State and payload are set before the time and signature checks, so a later failure
        // leaves this payload in place.
        licenseState = 2;
        licensePayload = array3.Skip(536).Take(payloadLength).ToArray();
        if (num == 0)
        {
            return ValidationResult.Missing;
        }

        // Expiry 0 means Missing and 1 means no expiry; others must lie in [now+3000,
        // now+2592000], 30 days. With now 1000000, expiry 1002000 is Expired, 1005000 passes,
        // 3593000 is NotYetValid; a clock before BuildTimestamp gives Tampered.
        if (num != 1)
        {
            if (num2 < BuildTimestamp)
            {
                licenseState = 0;
                return ValidationResult.Tampered;
            }

            if (num2 + RefreshIntervalSeconds > num)
            {
                licenseState = 0;
                return ValidationResult.Expired;
            }

            if (num > num2 + 2592000L)
            {
                return ValidationResult.NotYetValid;
            }
        }

        // The signed message is the fingerprint in ASCII decimal followed by the unmasked body;
        // the copy has the top bit of its first byte flipped, and a signature that also matches it
        // is reported Tampered.
        byte[] array5 = Encoding.ASCII.GetBytes(MachineFingerprint.ToString()).Concat(array3).ToArray();
        byte[] array6 = array5.ToArray();
        array6[0] ^= 128;
        using var rsa = RSA.Create();
        rsa.ImportParameters(PublicKey);
        bool flag;
        bool num3;
        // Both checks always run, in random order; the outcome does not depend on the order.
        if (new System.Random().Next() % 2 == 1)
        {
            flag = rsa.VerifyData(array5, array2, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            num3 = rsa.VerifyData(array6, array2, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        }
        else
        {
            num3 = rsa.VerifyData(array6, array2, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            flag = rsa.VerifyData(array5, array2, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        }

        // A signature that fails on the real message clears the state to 0 and gives Invalid.
        if (!flag)
        {
            licenseState = 0;
            return ValidationResult.Invalid;
        }

        if (num3)
        {
            return ValidationResult.Tampered;
        }

        return ValidationResult.Valid;
    }

    internal static IEnumerator CreateLogFatalOnceRoutine()
    {
        // Logging waits one frame, running from the coroutine's next step.
        yield return null;
        Log.LogFatal(Module.gm<string>(494216144));
    }

    internal static uint SwapEndianness(uint a)
    {
        // Reverses the four bytes, so 0x11223344 becomes 0x44332211.
        return (a & 255u) << 24 | (a & 65280u) << 8 | (a & 16711680u) >> 8 | (a & 4278190080u) >> 24;
    }

    internal static IEnumerator CreateLogFatalRoutine()
    {
        yield return null;
        LogLicenseFailure();
    }

    internal static IEnumerator CreateDelayedStartupRoutine()
    {
        // On Xbox, waits frame by frame until a static field found by name is set, before anything
        // is validated.
        if (PrivilegeManager.GetCurrentPlatform() == PrivilegeManager.Platform.Xbox)
        {
            while (Type.GetType(Module.gk<string>(-234071456)).GetField(Module.gk<string>(1214972982), BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(null) == null)
            {
                yield return null;
            }
        }

        ValidateOnStartup();
        // Anything but state 2 after startup ends the game, and the refresh loop never starts.
        if (licenseState != 2)
        {
            Shutdown();
            yield break;
        }

        while (true)
        {
            // Real-time wait, so it is not affected by Unity's time scale.
            yield return new WaitForSecondsRealtime(RefreshIntervalSeconds);
            try
            {
                // Checks the staleness and mode rules on this thread, then runs the refresh on a
                // thread-pool worker.
                GetLicenseState();
                ThreadPool.QueueUserWorkItem(RefreshLicenseSafely);
            }
            catch
            {
                Shutdown();
                throw;
            }
        }
    }

    internal static IEnumerator CreateQuitRoutine()
    {
        yield return null;
        Application.Quit(0);
    }

    internal static IEnumerator CreateExitRoutine()
    {
        try
        {
            // Waits 15 scaled seconds before exiting the process.
            yield return new WaitForSeconds(15f);
            Environment.Exit(0);
            yield return null;
        }
        finally
        {
            // Runs whenever the iterator leaves its try block or is disposed, forcing an abort
            // crash.
            UnityEngine.Diagnostics.Utils.ForceCrash(UnityEngine.Diagnostics.ForcedCrashCategory.Abort);
        }
    }

    private static string GetPluginKey()
    {
        // Runs once; later calls return the cached name.
        if (modName == null)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            // Uses the first plugin component whose type comes from this assembly.
            BaseUnityPlugin plugin = Chainloader.ManagerObject.GetComponents<BaseUnityPlugin>().First(a => a.GetType().Assembly == assembly);
            VerifyKeyAttribute customAttribute = plugin.GetType().GetCustomAttribute<VerifyKeyAttribute>();
            if (customAttribute == null)
            {
                // Without the attribute the game shuts down and an empty name is returned.
                ThreadingHelper.Instance.StartCoroutine(CreateLogFatalOnceRoutine());
                Shutdown();
                return "";
            }

            string name = customAttribute.ModName;
            pluginVersion = plugin.Info.Metadata.Version.ToString();
            // The raw constructor arguments must be exactly the name and mode the attribute
            // reports; any mismatch fails the license, though the name is still returned. Single
            // throws if the attribute appears more than once.
            List<CustomAttributeTypedArgument> list = plugin.GetType().GetCustomAttributesData().Single(MatchesVerifyKeyAttribute).ConstructorArguments.ToList();
            if (list.Count != 2 || list[0].Value as string != name || list[1].Value as LicenseMode? != customAttribute.LicenseMode)
            {
                FailLicense();
                return name;
            }

            licenseMode = (int)customAttribute.LicenseMode;
            licenseRequired = isDedicatedServer || licenseMode != 0;
            // 64 bytes: SHA-256 of name plus BuildTimestamp text, followed by SHA-256 of the name.
            licenseDigestBase = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(name + BuildTimestamp.ToString()))
                .Concat(SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(name))).ToArray();
            // The assembly's computed hash must match the stored expected hash, or the license
            // fails.
            if (!IntegrityData.ExpectedHash.SequenceEqual(IntegrityHasher.ComputeHash(Assembly.GetExecutingAssembly())))
            {
                FailLicense();
            }

            return name;
        }

        return modName;
    }

    private static bool MatchesVerifyKeyAttribute(CustomAttributeData a)
    {
        return a.AttributeType == typeof(VerifyKeyAttribute);
    }

    private static byte[] ComputeLicenseDigest()
    {
        if (licenseDigest == null)
        {
            // Appends 4 bytes, the byte-swapped XOR of BuildTimestamp's low 32 bits with a
            // constant, giving 68 bytes.
            return licenseDigestBase.Concat(BitConverter.GetBytes(SwapEndianness(1517257227u ^ (uint)BuildTimestamp))).ToArray();
        }

        return licenseDigest;
    }

    private static void RefreshLicenseSafely(object a)
    {
        // Thread-pool entry point; any exception shuts down and is rethrown on the worker.
        try
        {
            RefreshLicense();
        }
        catch
        {
            Shutdown();
            throw;
        }
    }

    /// <summary>
    /// Valid is 0; LogValidationResult gives Missing, Expired, Tampered and NotYetValid their own
    /// messages.
    /// </summary>
    private enum ValidationResult
    {
        Valid,
        Invalid,
        Expired,
        Missing,
        Tampered,
        NotYetValid
    }
}
