using System;

/**
 * ネイティブからのコールバック指定属性.
 */
public sealed class MonoPInvokeCallbackAttribute : Attribute
{
	/**
	 * コンストラクタ.
	 * @param type デリゲート型.
	 */
	public MonoPInvokeCallbackAttribute( Type type ) {}
}
