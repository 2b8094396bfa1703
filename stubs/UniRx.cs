// Stand-in for UniRx, which no registry serves: the Subscribe extension and ObservableWWW.Post, a real
// HTTP POST of the form whose body is the one value; a failed request or an error status is the error.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using UnityEngine;

namespace UniRx {
	public class WWWErrorException : Exception {
		public WWWErrorException(string message) : base(message) { }
	}

	public static class ObservableWWW {
		static readonly HttpClient client = new HttpClient();

		public static IObservable<string> Post(string url, WWWForm content, Dictionary<string, string> headers = null) {
			return new Request(() => {
				var request = new HttpRequestMessage(HttpMethod.Post, url) { Content = new ByteArrayContent(content.data) };
				request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
				foreach (KeyValuePair<string, string> header in headers ?? new Dictionary<string, string>()) {
					request.Headers.TryAddWithoutValidation(header.Key, header.Value);
				}
				HttpResponseMessage response = client.Send(request);
				string text = response.Content.ReadAsStringAsync().Result;
				if (!response.IsSuccessStatusCode) {
					throw new WWWErrorException((int)response.StatusCode + " " + text);
				}
				return text;
			});
		}

		// Sends when subscribed and answers before Subscribe returns.
		class Request : IObservable<string>, IDisposable {
			readonly Func<string> send;
			public Request(Func<string> send) { this.send = send; }

			public IDisposable Subscribe(IObserver<string> observer) {
				string text;
				try {
					text = send();
				} catch (Exception ex) {
					observer.OnError(ex);
					return this;
				}
				observer.OnNext(text);
				observer.OnCompleted();
				return this;
			}

			/// <summary>
			/// Disposing does nothing here; in UniRx, disposing the subscription cancels a request
			/// still under way.
			/// </summary>
			public void Dispose() { }
		}
	}

	public static class ObservableExtensions {
		public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action<Exception> onError) {
			return source.Subscribe(new Observer<T>(onNext, onError));
		}

		class Observer<T> : IObserver<T> {
			readonly Action<T> onNext;
			readonly Action<Exception> onError;
			public Observer(Action<T> onNext, Action<Exception> onError) { this.onNext = onNext; this.onError = onError; }
			public void OnNext(T value) { onNext(value); }
			public void OnError(Exception error) { onError(error); }
			public void OnCompleted() { }
		}
	}
}
