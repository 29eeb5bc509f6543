// Stand-in for the engine's Addressables: hands out the game's assets by key.
using System.Collections.Generic;

namespace UnityEngine.AddressableAssets
{
	public static class Addressables
	{
		// Filled by the game's side; a key that isn't there throws, as any dictionary lookup does.
		public static readonly Dictionary<object, object> Assets = new Dictionary<object, object>();

		public static AsyncOperationHandle<T> LoadAssetAsync<T>(object key) => new AsyncOperationHandle<T>((T)Assets[key]);
	}

	public readonly struct AsyncOperationHandle<T>
	{
		private readonly T result;

		public AsyncOperationHandle(T result) => this.result = result;

		public T WaitForCompletion() => result;
	}
}
