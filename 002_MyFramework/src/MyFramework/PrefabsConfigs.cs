/*
 * Builds a name-to-path table for prefabs from a JSON file under Resources. Start creates the
 * dictionary, and AnalysePrefabJson loads the text asset, maps it with LitJson to KeyValuesInfo
 * and copies each Key and Value pair into it. PrefabsPath then exposes the table. A failure while
 * loading or mapping is rethrown as JsonAnalyseException.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using LitJson;


namespace MyFramework
{
    #region Json分析异常
    /// <summary>
    /// Thrown when the prefab JSON cannot be loaded or mapped.
    /// </summary>
    public class JsonAnalyseException : Exception
    {
        public JsonAnalyseException() : base() { }
        public JsonAnalyseException(string exceptionMessage) : base(exceptionMessage) { }
    }
    #endregion

    #region 预制体配置表用到的相关类
    /// <summary>
    /// 预制体配置表 类
    /// </summary>
    [Serializable]
    class KeyValuesInfo
    {
        /// <summary>
        /// Mirrors the JSON root: a ConfigInfo array of objects with Key and Value.
        /// </summary>
        public List<KeyValuesNode> ConfigInfo;
    }

    [Serializable]
    class KeyValuesNode
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
    #endregion

    /// <summary>
    /// 预制体配置表
    /// </summary>
    public class PrefabsConfigs : MonoSingleton<PrefabsConfigs>
    {

        #region 成员变量
        //保存对应预制体名称和储存路径的Key,Value的字典
        private static Dictionary<string,string> _prefabsPath;

        #endregion

        #region 构造函数
        void Awake()
        {
            // Assigns the singleton's instance already in Awake, before Start builds the table.
            instance = this;
        }

        void Start()
        {
          
            // The table is static, so all instances share it; it stays null until this line runs,
            // and each Start replaces it.
            _prefabsPath = new Dictionary<string, string>();
            
            //解析表，创建对象池
            AnalysePrefabJson(SysDefine.Path.PrefabsJsonPath);
        }
        #endregion

        #region 公有方法,属性
        /// <summary>
        /// 预制体配置表,键储存名称,值储存在硬盘的路径
        /// </summary>
        public Dictionary<string, string> PrefabsPath
        {
            get
            {
                return _prefabsPath;
            }
          
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// 解析Json(预制体)配置数据文件
        /// </summary>
        /// <param name="jsonPath">配置文件路径(Resources目录下的相对路径,不带拓展名)</param>
        void AnalysePrefabJson(string jsonPath)
        {
            TextAsset txtAsset = null;
            KeyValuesInfo keyValueInfo = null;

            // An empty path is logged and skipped, which leaves the table empty.
            if (string.IsNullOrEmpty(jsonPath)) { Log.Error("预制体配置表路径:{0} 有误！", jsonPath); return; }

            try
            {
                // Resources.Load returns null for a missing asset; the .text access then throws
                // and is reported as JsonAnalyseException with the path.
                txtAsset = Resources.Load<TextAsset>(jsonPath);
                keyValueInfo = JsonMapper.ToObject<KeyValuesInfo>(txtAsset.text);
            }
            catch (Exception)
            {
                throw new JsonAnalyseException(GetType() + "/AnalysePrefabJson()/Json Analyze Exception! Parameter jsonPath=" + jsonPath);
            }

            //遍历,并保存
            foreach (KeyValuesNode item in keyValueInfo.ConfigInfo)
            {
                // Dictionary.Add throws on a repeated Key, so each prefab name must appear only
                // once in the file.
                _prefabsPath.Add(item.Key, item.Value);
            }
        }

        #endregion

    }
}
