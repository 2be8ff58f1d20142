/*
 * Sends an HTTP POST from a temporary GameObject that hosts this component. httpPost stores the
 * request immediately, and Start then runs as a coroutine that waits for the WWW to finish. It
 * passes the error and the body bytes to the listener and then destroys the host. Both the post
 * body and toString use CharsetUtil.defaultEncoding.
 */
using UnityEngine;
using System.Collections;
using System.Text;

using Commons.Util;


/*
 * HTTP 请求GameObject
 **/
public class WWWRuntimeRequest : MonoBehaviour {
    public delegate void RequestResult(string error, byte[] data);

    private string m_Url;
    private string m_PostData;
    private RequestResult m_Listener;

    //http post请求
    public static void httpPost(string url, string postData, RequestResult listener) {
        GameObject go = new GameObject("____Request");
        WWWRuntimeRequest rc = go.AddComponent<WWWRuntimeRequest>();
        // Runs inside httpPost, before Unity calls Start, so the fields are set when the coroutine
        // begins.
        rc.Initialize(url,postData,listener);
    }

    public static string toString(byte[] data) {
        return CharsetUtil.defaultEncoding.GetString(data);
    }

    // 初始化变量
    private void Initialize(string url,string postData, RequestResult listener) {
        m_Url = url;
        m_PostData = postData;
        m_Listener = listener;
    }

    //创建www对象
    IEnumerator Start() {
        WWW www = new WWW(m_Url, CharsetUtil.defaultEncoding.GetBytes(m_PostData));
        yield return www;

        // 检测输出数据
        m_Listener(www.error, www.bytes);
        // The listener is called on failure as well as success, and the host object is removed
        // only after it returns.
        Destroy(gameObject);
    }
    
}
