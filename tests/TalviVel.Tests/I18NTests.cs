/*
 * Checks the I18N wrapper types by looking past their managed surface into the native structs they
 * allocate. The helpers read a private pointer field through emitted IL, cast it to the struct
 * type, and read its fields or its UTF-16 parameter strings. The tests cover the logger's default
 * severity filter, how each message constructor fills id, severity and parameters, and that
 * disposing a message clears its pointer and tolerates a second call. They also cover the
 * translator's language and stores paths and the wrapper's start and stop return codes.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.InteropServices;
using TalviVel.I18N;
using Xunit;

namespace TalviVel.Tests
{
    public class I18NTests
    {
        [Fact]
        public void LoggerPassesEntriesAtOrAboveItsFilter()
        {
            var logger = new I18NLogger();
            Assert.True(logger.Log("m", I18NSeverity.W));
            Assert.True(logger.Log("m", I18NSeverity.I));
            Assert.False(logger.Log("m", I18NSeverity.D));
        }

        // Reads a native pointer field by IL: Mono's FieldInfo.GetValue boxes pointer fields wrongly.
        private static IntPtr Native(object target, string field)
        {
            // The last argument skips visibility checks, which is what lets the emitted Ldfld read
            // a private field of another type; the method is attached to this test module.
            var method = new DynamicMethod(field, typeof(IntPtr), new[] { typeof(object) }, typeof(I18NTests).Module, true);
            ILGenerator il = method.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldfld, target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance));
            il.Emit(OpCodes.Ret);
            return ((Func<object, IntPtr>)method.CreateDelegate(typeof(Func<object, IntPtr>)))(target);
        }

        /// <summary>
        /// Casts the wrapper's private "message" pointer to the native message struct so its fields
        /// can be read directly.
        /// </summary>
        private static unsafe I18NMessage.Message* Native(I18N_Message message)
        {
            return (I18NMessage.Message*)Native(message, "message");
        }

        private static unsafe string[] Parameters(I18NMessage.Message* message)
        {
            // Reads parameterCount_ entries from the parameters_ array, each a pointer to a
            // null-terminated UTF-16 string.
            var result = new string[message->parameterCount_];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = Marshal.PtrToStringUni(message->parameters_[i]);
            }
            return result;
        }

        [Fact]
        public unsafe void MessagesKeepIdSeverityAndParameters()
        {
            I18NMessage.Message* m = Native(new I18N_Message(7));
            // With no severity given the struct holds 1, E is stored as 3 and F as 4, and
            // constructing without parameters leaves the count at 0.
            Assert.Equal(new[] { 7, 1, 0 }, new[] { m->id_, m->severity_, m->parameterCount_ });
            m = Native(new I18N_Message(8, I18NSeverity.E));
            Assert.Equal(new[] { 8, 3, 0 }, new[] { m->id_, m->severity_, m->parameterCount_ });
            m = Native(new I18N_Message(9, new object[] { "disk", 12 }));
            Assert.Equal(new[] { 9, 1 }, new[] { m->id_, m->severity_ });
            // Non-string arguments are stored as text, so the int 12 comes back as "12".
            Assert.Equal(new[] { "disk", "12" }, Parameters(m));
            m = Native(new I18N_Message(10, I18NSeverity.F, new object[] { 1.5, null }));
            Assert.Equal(new[] { 10, 4 }, new[] { m->id_, m->severity_ });
            // 1.5 becomes "1.5", and a null argument becomes an empty string rather than a null
            // pointer, which PtrToStringUni would have turned into null.
            Assert.Equal(new[] { "1.5", "" }, Parameters(m));
            m = Native(new I18N_Message());
            Assert.Equal(new[] { 0, 1, 0 }, new[] { m->id_, m->severity_, m->parameterCount_ });

            var message = new I18N_Message(11, new object[] { "disk" });
            message.Dispose();
            // Dispose is expected to zero the native pointer, and the second call below checks
            // that disposing twice does not throw.
            Assert.True(Native(message) == null);
            message.Dispose();
        }

        [Fact]
        public unsafe void TranslatorOpensLanguageOrDefaultOverStores()
        {
            // The translator keeps its engine in a private "engine" pointer; when only the stores
            // location is given, languageID_ stays a null pointer.
            var engine = (I18NTranslation.TranslationEngine*)Native(new I18NTranslator("fi-FI", "/stores"), "engine");
            Assert.Equal("fi-FI", Marshal.PtrToStringUni(engine->languageID_));
            Assert.Equal("/stores", Marshal.PtrToStringUni(engine->storesLocation_));
            engine = (I18NTranslation.TranslationEngine*)Native(new I18NTranslator("/stores"), "engine");
            Assert.Equal(IntPtr.Zero, engine->languageID_);
            Assert.Equal("/stores", Marshal.PtrToStringUni(engine->storesLocation_));
        }

        [Fact]
        public void WrapperInitializesAndTerminates()
        {
            // Both calls are expected to return 0, with Terminate following Initialize so each
            // start is paired with a stop.
            Assert.Equal(0, ManagedWrapper.Initialize());
            Assert.Equal(0, ManagedWrapper.Terminate());
        }
    }
}
