/*
 * Declares twenty-five public events on a SOAP client class derived from SoapHttpClientProtocol,
 * each backed by its own private delegate field, dwb through dwz in the order the events appear.
 * Every event uses explicit add and remove accessors. These rebuild the stored delegate with
 * System.Delegate.Combine or System.Delegate.Remove and cast the result back to that event's
 * handler type. No field is shared between two events, so subscribing to one never changes
 * another's invocation list.
 */
namespace DrariVo.remotehost
{
    public partial class LeoStarActivationService : System.Web.Services.Protocols.SoapHttpClientProtocol
    {

        /// <summary>
        /// Subscribers are kept in dwb. Because the accessors are written out, the compiler
        /// generates no backing field, so code inside the class must read dwb to reach these
        /// handlers.
        /// </summary>
        public event VerifyLeoStarImodeFreeSoftwareCompletedEventHandler VerifyLeoStarImodeFreeSoftwareCompleted
        {
            add
            {
                // Combine returns a new delegate with value appended to the end of dwb's
                // invocation list, so handlers run in subscription order. If dwb is null the
                // result is value itself, and if value is null dwb comes back unchanged. The cast
                // is needed because Combine is declared to return System.Delegate.
                this.dwb = (VerifyLeoStarImodeFreeSoftwareCompletedEventHandler)System.Delegate.Combine(this.dwb, value);
            }
            remove
            {
                // Remove drops only the last occurrence of value. If dwb holds [h, h], removing h
                // leaves [h], and removing it again leaves null. Removing a handler that was never
                // added returns dwb as it was.
                this.dwb = (VerifyLeoStarImodeFreeSoftwareCompletedEventHandler)System.Delegate.Remove(this.dwb, value);
            }
        }

        /// <summary>
        /// Uses the same accessor pattern with dwc as the store. This V2 event has its own field,
        /// so its handlers are independent of those on the event above.
        /// </summary>
        public event VerifyLeoStarImodeFreeSoftwareV2CompletedEventHandler VerifyLeoStarImodeFreeSoftwareV2Completed
        {
            add
            {
                // Delegates are immutable, so Combine leaves the old list untouched. Only this
                // reassignment makes the new subscriber visible.
                this.dwc = (VerifyLeoStarImodeFreeSoftwareV2CompletedEventHandler)System.Delegate.Combine(this.dwc, value);
            }
            remove
            {
                // A null value passed to remove leaves dwc as it was.
                this.dwc = (VerifyLeoStarImodeFreeSoftwareV2CompletedEventHandler)System.Delegate.Remove(this.dwc, value);
            }
        }

        public event ResendOtpLeoStarImodeFreeSoftwareCompletedEventHandler ResendOtpLeoStarImodeFreeSoftwareCompleted
        {
            add
            {
                this.dwd = (ResendOtpLeoStarImodeFreeSoftwareCompletedEventHandler)System.Delegate.Combine(this.dwd, value);
            }
            remove
            {
                this.dwd = (ResendOtpLeoStarImodeFreeSoftwareCompletedEventHandler)System.Delegate.Remove(this.dwd, value);
            }
        }

        /// <summary>
        /// UpdateClickIdToDbCompleted keeps its subscribers in dwe and follows the same add and
        /// remove rules as every other event here.
        /// </summary>
        public event UpdateClickIdToDbCompletedEventHandler UpdateClickIdToDbCompleted
        {
            add
            {
                // Adding the same handler twice puts it in dwe twice, so it would run twice per
                // invocation until it is removed twice.
                this.dwe = (UpdateClickIdToDbCompletedEventHandler)System.Delegate.Combine(this.dwe, value);
            }
            remove
            {
                this.dwe = (UpdateClickIdToDbCompletedEventHandler)System.Delegate.Remove(this.dwe, value);
            }
        }

        public event GetLeoStarPackageDetailsCompletedEventHandler GetLeoStarPackageDetailsCompleted
        {
            add
            {
                this.dwf = (GetLeoStarPackageDetailsCompletedEventHandler)System.Delegate.Combine(this.dwf, value);
            }
            remove
            {
                this.dwf = (GetLeoStarPackageDetailsCompletedEventHandler)System.Delegate.Remove(this.dwf, value);
            }
        }

        /// <summary>
        /// Subscribers live in dwg. The field and its delegate type must match, because the cast
        /// back from Combine or Remove throws an InvalidCastException otherwise.
        /// </summary>
        public event RegisterImodeUserCompletedEventHandler RegisterImodeUserCompleted
        {
            add
            {
                // Combine also requires both operands to be of the same delegate type. This holds
                // here because value and dwg share RegisterImodeUserCompletedEventHandler.
                this.dwg = (RegisterImodeUserCompletedEventHandler)System.Delegate.Combine(this.dwg, value);
            }
            remove
            {
                this.dwg = (RegisterImodeUserCompletedEventHandler)System.Delegate.Remove(this.dwg, value);
            }
        }

        public event VerifyImodeUserCompletedEventHandler VerifyImodeUserCompleted
        {
            add
            {
                this.dwh = (VerifyImodeUserCompletedEventHandler)System.Delegate.Combine(this.dwh, value);
            }
            remove
            {
                this.dwh = (VerifyImodeUserCompletedEventHandler)System.Delegate.Remove(this.dwh, value);
            }
        }

        public event SaveImodePurchaseDetailsCompletedEventHandler SaveImodePurchaseDetailsCompleted
        {
            add
            {
                this.dwi = (SaveImodePurchaseDetailsCompletedEventHandler)System.Delegate.Combine(this.dwi, value);
            }
            remove
            {
                this.dwi = (SaveImodePurchaseDetailsCompletedEventHandler)System.Delegate.Remove(this.dwi, value);
            }
        }

        public event SaveImodeOrderDetailsCompletedEventHandler SaveImodeOrderDetailsCompleted
        {
            add
            {
                this.dwj = (SaveImodeOrderDetailsCompletedEventHandler)System.Delegate.Combine(this.dwj, value);
            }
            remove
            {
                this.dwj = (SaveImodeOrderDetailsCompletedEventHandler)System.Delegate.Remove(this.dwj, value);
            }
        }

        /// <summary>
        /// Subscribers live in dwk. Each event name maps to exactly one field, and no accessor
        /// writes to a field other than its own.
        /// </summary>
        public event LoginImodeUserCompletedEventHandler LoginImodeUserCompleted
        {
            add
            {
                this.dwk = (LoginImodeUserCompletedEventHandler)System.Delegate.Combine(this.dwk, value);
            }
            remove
            {
                this.dwk = (LoginImodeUserCompletedEventHandler)System.Delegate.Remove(this.dwk, value);
            }
        }

        public event GetLeoStarOrderDetailsCompletedEventHandler GetLeoStarOrderDetailsCompleted
        {
            add
            {
                this.dwl = (GetLeoStarOrderDetailsCompletedEventHandler)System.Delegate.Combine(this.dwl, value);
            }
            remove
            {
                this.dwl = (GetLeoStarOrderDetailsCompletedEventHandler)System.Delegate.Remove(this.dwl, value);
            }
        }

        public event UpdateUserModeCompletedEventHandler UpdateUserModeCompleted
        {
            add
            {
                this.dwm = (UpdateUserModeCompletedEventHandler)System.Delegate.Combine(this.dwm, value);
            }
            remove
            {
                this.dwm = (UpdateUserModeCompletedEventHandler)System.Delegate.Remove(this.dwm, value);
            }
        }

        public event VerifyUserModeCompletedEventHandler VerifyUserModeCompleted
        {
            add
            {
                this.dwn = (VerifyUserModeCompletedEventHandler)System.Delegate.Combine(this.dwn, value);
            }
            remove
            {
                this.dwn = (VerifyUserModeCompletedEventHandler)System.Delegate.Remove(this.dwn, value);
            }
        }

        /// <summary>
        /// Subscribers live in dwo. Renaming this event or its handler type means updating the cast
        /// in both accessors as well.
        /// </summary>
        public event LeoStarImodeActivationRegistrationCompletedEventHandler LeoStarImodeActivationRegistrationCompleted
        {
            add
            {
                this.dwo = (LeoStarImodeActivationRegistrationCompletedEventHandler)System.Delegate.Combine(this.dwo, value);
            }
            remove
            {
                // After the final subscriber is removed, dwo becomes null again, the same state as
                // before any subscription.
                this.dwo = (LeoStarImodeActivationRegistrationCompletedEventHandler)System.Delegate.Remove(this.dwo, value);
            }
        }

        public event LeoStarImodeGetPaymentStatusCompletedEventHandler LeoStarImodeGetPaymentStatusCompleted
        {
            add
            {
                this.dwp = (LeoStarImodeGetPaymentStatusCompletedEventHandler)System.Delegate.Combine(this.dwp, value);
            }
            remove
            {
                this.dwp = (LeoStarImodeGetPaymentStatusCompletedEventHandler)System.Delegate.Remove(this.dwp, value);
            }
        }

        public event LeoStarImodeActivationCompletedEventHandler LeoStarImodeActivationCompleted
        {
            add
            {
                this.dwq = (LeoStarImodeActivationCompletedEventHandler)System.Delegate.Combine(this.dwq, value);
            }
            remove
            {
                this.dwq = (LeoStarImodeActivationCompletedEventHandler)System.Delegate.Remove(this.dwq, value);
            }
        }

        /// <summary>
        /// Subscribers live in dwr. The _V3_02 suffix is part of both the event name and the
        /// handler type name, and both are used as written.
        /// </summary>
        public event LeoStarImodeActivation_V3_02CompletedEventHandler LeoStarImodeActivation_V3_02Completed
        {
            add
            {
                this.dwr = (LeoStarImodeActivation_V3_02CompletedEventHandler)System.Delegate.Combine(this.dwr, value);
            }
            remove
            {
                this.dwr = (LeoStarImodeActivation_V3_02CompletedEventHandler)System.Delegate.Remove(this.dwr, value);
            }
        }

        /// <summary>
        /// LeoStarImodeVerificationCompleted and LeoStarImodeVerificationNewCompleted use separate
        /// fields, dws and dwt. A handler added to one is not called through the other.
        /// </summary>
        public event LeoStarImodeVerificationCompletedEventHandler LeoStarImodeVerificationCompleted
        {
            add
            {
                this.dws = (LeoStarImodeVerificationCompletedEventHandler)System.Delegate.Combine(this.dws, value);
            }
            remove
            {
                this.dws = (LeoStarImodeVerificationCompletedEventHandler)System.Delegate.Remove(this.dws, value);
            }
        }

        public event LeoStarImodeVerificationNewCompletedEventHandler LeoStarImodeVerificationNewCompleted
        {
            add
            {
                this.dwt = (LeoStarImodeVerificationNewCompletedEventHandler)System.Delegate.Combine(this.dwt, value);
            }
            remove
            {
                this.dwt = (LeoStarImodeVerificationNewCompletedEventHandler)System.Delegate.Remove(this.dwt, value);
            }
        }

        /// <summary>
        /// The paid-verification pair follows the same split, with dwu for this event and dwv for
        /// the New variant.
        /// </summary>
        public event LeoStarImodePaidVerificationCompletedEventHandler LeoStarImodePaidVerificationCompleted
        {
            add
            {
                this.dwu = (LeoStarImodePaidVerificationCompletedEventHandler)System.Delegate.Combine(this.dwu, value);
            }
            remove
            {
                this.dwu = (LeoStarImodePaidVerificationCompletedEventHandler)System.Delegate.Remove(this.dwu, value);
            }
        }

        public event LeoStarImodePaidVerificationNewCompletedEventHandler LeoStarImodePaidVerificationNewCompleted
        {
            add
            {
                this.dwv = (LeoStarImodePaidVerificationNewCompletedEventHandler)System.Delegate.Combine(this.dwv, value);
            }
            remove
            {
                this.dwv = (LeoStarImodePaidVerificationNewCompletedEventHandler)System.Delegate.Remove(this.dwv, value);
            }
        }

        /// <summary>
        /// Subscribers live in dww. The mode-change OTP events, verify here and register below,
        /// each keep their own list.
        /// </summary>
        public event VerifyOtpForModeChangeCompletedEventHandler VerifyOtpForModeChangeCompleted
        {
            add
            {
                this.dww = (VerifyOtpForModeChangeCompletedEventHandler)System.Delegate.Combine(this.dww, value);
            }
            remove
            {
                this.dww = (VerifyOtpForModeChangeCompletedEventHandler)System.Delegate.Remove(this.dww, value);
            }
        }

        public event RegisterOtpForModeChangeCompletedEventHandler RegisterOtpForModeChangeCompleted
        {
            add
            {
                this.dwx = (RegisterOtpForModeChangeCompletedEventHandler)System.Delegate.Combine(this.dwx, value);
            }
            remove
            {
                this.dwx = (RegisterOtpForModeChangeCompletedEventHandler)System.Delegate.Remove(this.dwx, value);
            }
        }

        /// <summary>
        /// Subscribers live in dwy, the second-to-last field in the sequence.
        /// </summary>
        public event GetLeoStarImodeOTPCompletedEventHandler GetLeoStarImodeOTPCompleted
        {
            add
            {
                this.dwy = (GetLeoStarImodeOTPCompletedEventHandler)System.Delegate.Combine(this.dwy, value);
            }
            remove
            {
                this.dwy = (GetLeoStarImodeOTPCompletedEventHandler)System.Delegate.Remove(this.dwy, value);
            }
        }

        /// <summary>
        /// UpdateImodePurchaseCompleted is the last event here, and dwz is the last field used.
        /// Adding another event means adding a new field rather than reusing one of dwb through
        /// dwz.
        /// </summary>
        public event UpdateImodePurchaseCompletedEventHandler UpdateImodePurchaseCompleted
        {
            add
            {
                // Combining a multicast delegate appends its whole invocation list in order. If
                // value already holds [a, b], dwz gains a then b.
                this.dwz = (UpdateImodePurchaseCompletedEventHandler)System.Delegate.Combine(this.dwz, value);
            }
            remove
            {
                // If value is a multicast delegate, Remove removes it only where its whole
                // invocation list appears as a contiguous run at the end of dwz's list, matching
                // the last such occurrence.
                this.dwz = (UpdateImodePurchaseCompletedEventHandler)System.Delegate.Remove(this.dwz, value);
            }
        }
    }
}
