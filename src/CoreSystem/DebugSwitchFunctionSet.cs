/*
 * Builds a debug menu by reflection. It collects public methods carrying
 * CoreDebugEventSetAttribute from classes in the DebugSwitchFunctionSet namespace, records them as
 * MethodEntry items and invokes them on demand. Each entry's flags pick the call shape: switch
 * methods take (DebugSwitchFunction, bool), edit methods take (DebugSwitchFunction, bool, string)
 * and plain ones take only the DebugSwitchFunction. The bool tells the target to change state
 * (true, from EventCall) or only report it (false, from UpdateEventCall); the returned value feeds
 * the title or the edit text.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using System.Reflection;
using CoreSystem;

namespace CoreSystem
{
    //トリガーに対してメソッドを渡す
    [System.AttributeUsageAttribute(AttributeTargets.Method)]
    public class CoreDebugEventSetAttribute : System.Attribute
    {
        /// <summary>
        /// Title is used as a format string for the entry's display; Switch and Edit decide which
        /// argument list the method receives.
        /// </summary>
        public  string Title;
        public  bool   Switch;
        public bool  Edit;
        public CoreDebugEventSetAttribute(string Title,bool Switch = false,bool Edit = false)
        {
            this.Title = Title;
            this.Switch = Switch;
            this.Edit = Edit;
        }
    }

    //任意で値のセットと取得
    public class DebugSwitchFunction
    {
        private static DebugSwitchFunction _instance = null;
//==============================
//	classOperator
           
    	public DebugSwitchFunction()
        {
            GetEventList();
        }

        static public DebugSwitchFunction Instance
        {
            get
            {
                if(_instance == null)
                {
                    _instance = new DebugSwitchFunction();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Format keeps the attribute's text, while Title is the display string that
        /// UpdateEventCall rebuilds from it. Value carries an edit entry's text between calls.
        /// </summary>
        public class MethodEntry
        {
            public string Title;
            public string Format;
            public string Name;
            public Type   Class;
            public MethodInfo  Method;
            public bool Switch;
            public bool Edit;
            public string Value = string.Empty;
        }

        List<MethodEntry> _methodList = new List<MethodEntry>();

        public List<MethodEntry> GetMethodList()
        {
            return _methodList;
        }

        /// <summary>
        /// An index at or past Count is ignored; a negative index reaches the list indexer and
        /// throws.
        /// </summary>
        public void EventCall(int i)
        {
            if(i < _methodList.Count)
            {
                EventCall(_methodList[i]);
            }
        }

        /// <summary>
        /// Switch is tested before Edit, so an entry with both flags runs as a switch. The methods
        /// are invoked with a null target, so they must be static. A switch's return value is
        /// discarded here; its Title changes only on the next UpdateEventCall.
        /// </summary>
        public void EventCall(MethodEntry m)
        {
            if(m.Switch)
            {
                m.Method.Invoke(null,new object[]{this,true});
            }
            else if(m.Edit)
            {
                // The current text goes in, and the returned value, converted with ToString,
                // replaces it, so Value shows what the method accepted.
                var result = m.Method.Invoke(null,new object[]{this,true,m.Value});
                m.Value = result.ToString();
            }
            else
            {
                m.Method.Invoke(null,new object[]{this});
            }

        }
        /// <summary>
        /// Refreshes the display without changing state by passing false. A switch result fills {0}
        /// in Format: "デバグ表示={0}" with a result of true becomes "デバグ表示=True".
        /// </summary>
        public void UpdateEventCall(MethodEntry m)
        {
            if(m.Switch)
            {
                var result = m.Method.Invoke(null,new object[]{this,false});
                m.Title = string.Format(m.Format,result);

            }
            else if(m.Edit)
            {
                var result = m.Method.Invoke(null,new object[]{this,false,m.Value});
                m.Value = result.ToString();
                m.Title = m.Format;
            }
            else
            {
                m.Title = m.Format;
            }

        }


        /// <summary>
        /// Calling this again clears the list first, so every Value resets to what its method now
        /// reports. Only classes whose namespace exactly equals Nspace are scanned, and only
        /// methods declared on that class itself. Entry order follows the order reflection returns.
        /// </summary>
        public void GetEventList()
        {
            _methodList.Clear();
            string Nspace = "DebugSwitchFunctionSet";
    		var assembly = System.Reflection.Assembly.GetExecutingAssembly();

    		//存在するクラスを取得
    		var types = assembly.GetTypes();

    		//取得したクラスの中からフィルタをかける(classで、ネームスペースがDebugSwitchFunctionSetのもの)
    		var result = types.Where(a=>a.IsClass && a.Namespace == Nspace).ToArray();


            //フィルターしたものから、指定の属性をもったものを探す
            foreach (var type in result)
            {
    			// get the public methods declared in the current type 
    			var methodInfos = type.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);

    		    foreach (var method in methodInfos)
    		    {
                    object[] att = method.GetCustomAttributes(typeof(CoreDebugEventSetAttribute), false);

                    //属性があるメソッドを取得
    		        if (att.Length > 0)
                    {
    					var attribute = att[0] as CoreDebugEventSetAttribute;

                        MethodEntry mt = new MethodEntry();
                        mt.Format = attribute.Title;
                        mt.Name = method.Name;
                        mt.Method = method;
                        mt.Class = type;
                        mt.Switch = attribute.Switch;
                        mt.Edit = attribute.Edit;
                        // Called before adding, so each entry starts with its title and, for edit
                        // entries, its current value.
                        UpdateEventCall(mt);
                        _methodList.Add(mt);
    			    }
    		    }
    		}


        }
    }
}

namespace DebugSwitchFunctionSet
{
    //スイッチの種一覧
    public class DebugFunctionSet
    {
        //デバグレベル設定　exでセットするかどうか判断
    	[CoreDebugEventSet("Debug Level",false,false,Edit = true)]
        static public object OnDebugLevelSet(DebugSwitchFunction ds, bool ex,string val)
        {
            // With ex false only the current level is returned. UpdateEventCall makes that call,
            // so the empty starting Value is never parsed. With ex true, text that is not an
            // integer makes int.Parse throw.
            if(ex)
            {
                GameDatas.debugLevel = int.Parse(val);
            }
            return GameDatas.debugLevel;
        }

    	/// <summary>
    	/// The named argument Edit = true is applied after the constructor's positional false, so
    	/// this is an edit entry.
    	/// </summary>
    	[CoreDebugEventSet("difficulty",false,false,Edit = true)]
        static public object OnDifficultySet(DebugSwitchFunction ds, bool ex,string val)
        {
    		// Without a save-data instance nothing is read or written, and 0 is reported.
    		if(GameDataSaveSet.Instance != null)
    		{
    			UserGameData userdat = GameDataSaveSet.Instance.userGameData;
    	        if(ex)
    	        {
    				userdat.difficulty = int.Parse(val);
    	        }
    			return userdat.difficulty;
    		}
            return 0;
        }

    	[CoreDebugEventSet("difficulty2",false,false,Edit = true)]
        static public object OnDifficulty2Set(DebugSwitchFunction ds, bool ex,string val)
        {
            if(GameDataSaveSet.Instance != null)
            {
                UserGameData userdat = GameDataSaveSet.Instance.userGameData;
    	        if(ex)
    	        {
    	            userdat.difficulty2 = int.Parse(val);
    	        }
                return userdat.difficulty2;
            }
            return 0;
        }

        static public object OndifficultySetSwitch(DebugSwitchFunction ds, bool ex)
        {
            if(GameDataSaveSet.Instance != null)
            {
                UserGameData userdat = GameDataSaveSet.Instance.userGameData;
    	        if(ex)
    	        {
                    ++userdat.difficulty;
                    // Cycles 0 through 5: incrementing 5 gives 6, which resets to 0.
                    if(userdat.difficulty > 5)
                    {
                        userdat.difficulty = 0;
                    }

    	        }
                return userdat.difficulty;
            }
            return 0;
        }


        //全部解放
    	[CoreDebugEventSet("ミッションフルオープン={0}",false,false,Switch = true)]
        static public object OnMissionFullOpen(DebugSwitchFunction ds, bool ex)
        {
            // Toggles slot 0 of debugSwitch only when ex is true, then reports the slot so the
            // title's {0} shows its state.
            if(ex)
            {
                CoreSystem.GameDatas.SetDebugSwitchReverse(0);
            }
            return CoreSystem.GameDatas.debugSwitch[0];

        }
        //デバグ情報の表示切替
    	[CoreDebugEventSet("デバグ表示={0}",false,false,Switch = true)]
        static public object OnDebugInfomationView(DebugSwitchFunction ds, bool ex)
        {
            if(ex)
            {
                CoreSystem.GameDatas.SetDebugSwitchReverse(1);
            }

            return CoreSystem.GameDatas.debugSwitch[1];

        }
    	//ADVの既読を全てクリア
    	[CoreDebugEventSet("既読全削除",false,false)]
    	static public void ClearReadLog(DebugSwitchFunction ds)
    	{
    		// Plain entries run only from EventCall; UpdateEventCall just copies Format into Title
    		// without invoking them.
    		SystemDataSet.Save.advDataControl.ClearReadLog();
    	}
    }
}
