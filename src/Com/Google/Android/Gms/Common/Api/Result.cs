/*
 * Interfaces for a result that reports a Status, and for a callback constrained to receive such a
 * result.
 */
namespace Com.Google.Android.Gms.Common.Api {
	public interface Result {
		Status getStatus();
	}

	public interface ResultCallback<R> where R : Result {
		void onResult(R result);
	}
}
