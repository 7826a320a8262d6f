/*
 * Stand-in for the ad service, not the service itself: no ad is fetched or played. Once
 * initialised it is ready; Show prints that the ad was shown and reports it watched to the end,
 * unless a test has set another result.
 */
using System;

namespace UnityEngine.Advertisements {

	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {

		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {

		static bool s_initialized;

		/// <summary>Stand-in only: what Show reports; the tests set it.</summary>
		public static ShowResult result = ShowResult.Finished;

		public static void Initialize(string _gameId, bool _testMode) {
			s_initialized = true;
		}

		public static bool IsReady(string _placementId) {
			return s_initialized;
		}

		public static void Show(string _placementId, ShowOptions _options) {
			Console.WriteLine("[ad] " + _placementId + " shown");
			if (_options != null && _options.resultCallback != null) {
				_options.resultCallback(result);
			}
		}
	}
}
