// Stand-in for UnityEngine.Resources (Unity cannot run here): a prefab is read from its definition
// src/Resources/<path>.json (copied beside the build); a numbered family (Chara1…Chara12) shares
// <path without the digits>.json; a path with no definition is art we do not have and loads as a
// blank AudioClip. Definition: { "active", "tag", "components": { type: { member: value } },
// "children": { name: definition } }.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine {
	public static class Resources {
		private static Dictionary<string, Object> dicCache = new Dictionary<string, Object>();
		private static Dictionary<string, Type> dicTypes = new Dictionary<string, Type>();

		/// <summary>
		/// プレハブ定義のフォルダ(既定はビルド出力の Resources/)
		/// </summary>
		private static string Folder = Path.Combine( AppContext.BaseDirectory, "Resources" );

		public static Object Load( string path ) {
			Object obj;
			if( dicCache.TryGetValue( path, out obj ) ) {
				return obj;
			}
			string strName = path.Substring( path.LastIndexOf( '/' ) + 1 );
			string strFile = Path.Combine( Folder, path + ".json" );
			if( !File.Exists( strFile ) ) {
				strFile = Path.Combine( Folder, path.TrimEnd( '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' ) + ".json" );
			}
			if( File.Exists( strFile ) ) {
				using( JsonDocument doc = JsonDocument.Parse( File.ReadAllText( strFile ) ) ) {
					obj = buildPrefab( strName, doc.RootElement );
				}
			} else {
				// A path with no definition gives a blank AudioClip in this stub, unlike Unity,
				// which returns null for an asset it cannot find.
				obj = new AudioClip { name = strName };
			}
			dicCache[path] = obj;
			return obj;
		}

		/// <summary>
		/// Nothing is unloaded and nothing is returned in this stub, unlike Unity, which unloads
		/// unused assets and returns an AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() {
		}

		internal static void clearCache() {
			dicCache.Clear();
		}

		private static GameObject buildPrefab( string strName, JsonElement jeDef ) {
			GameObject go = new GameObject( strName, false );
			JsonElement je;
			if( jeDef.TryGetProperty( "active", out je ) ) {
				go.bActiveSelf = je.GetBoolean();
			}
			if( jeDef.TryGetProperty( "tag", out je ) ) {
				go.tag = je.GetString();
			}
			if( jeDef.TryGetProperty( "components", out je ) ) {
				foreach( JsonProperty jp in je.EnumerateObject() ) {
					Component c = go.transform;
					if( jp.Name != "Transform" ) {
						c = (Component)Activator.CreateInstance( findType( jp.Name ), true );
						go.attach( c );
					}
					setMembers( c, jp.Value );
				}
			}
			if( jeDef.TryGetProperty( "children", out je ) ) {
				foreach( JsonProperty jp in je.EnumerateObject() ) {
					GameObject goChild = buildPrefab( jp.Name, jp.Value );
					goChild.transform.SetParent( go.transform );
				}
			}
			return go;
		}

		private static Type findType( string strName ) {
			Type type;
			if( dicTypes.TryGetValue( strName, out type ) ) {
				return type;
			}
			foreach( Assembly asm in AppDomain.CurrentDomain.GetAssemblies() ) {
				Type[] typeArr;
				try {
					typeArr = asm.GetTypes();
				} catch( ReflectionTypeLoadException e ) {
					typeArr = Array.FindAll( e.Types, t => t != null );
				}
				foreach( Type t in typeArr ) {
					if( t.Name == strName && typeof( Component ).IsAssignableFrom( t ) ) {
						dicTypes[strName] = t;
						return t;
					}
				}
			}
			throw new InvalidDataException( "Resources: no component type '" + strName + "'" );
		}

		/// <summary>
		/// 定義のオブジェクトの各値を、同名のフィールドかプロパティに入れる
		/// </summary>
		private static void setMembers( object target, JsonElement jeObj ) {
			foreach( JsonProperty jp in jeObj.EnumerateObject() ) {
				MemberInfo member = findMember( target.GetType(), jp.Name );
				if( member is FieldInfo ) {
					FieldInfo fi = (FieldInfo)member;
					fi.SetValue( target, toValue( jp.Value, fi.FieldType, fi.GetValue( target ) ) );
				} else if( member is PropertyInfo ) {
					PropertyInfo pi = (PropertyInfo)member;
					pi.SetValue( target, toValue( jp.Value, pi.PropertyType, pi.CanRead ? pi.GetValue( target ) : null ) );
				} else {
					throw new InvalidDataException( "Resources: " + target.GetType().Name + " has no member '" + jp.Name + "'" );
				}
			}
		}

		private static MemberInfo findMember( Type type, string strName ) {
			for( Type t = type; t != null; t = t.BaseType ) {
				BindingFlags bf = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				FieldInfo fi = t.GetField( strName, bf );
				if( fi != null && EngineHost.isSerialized( fi ) ) {
					return fi;
				}
				PropertyInfo pi = t.GetProperty( strName, bf );
				if( pi != null && pi.CanWrite ) {
					return pi;
				}
			}
			return null;
		}

		private static object toValue( JsonElement je, Type type, object objCurrent ) {
			if( je.ValueKind == JsonValueKind.Null ) {
				return null;
			}
			if( type == typeof( string ) ) {
				return je.GetString();
			}
			if( type == typeof( bool ) ) {
				return je.GetBoolean();
			}
			if( type.IsEnum ) {
				return je.ValueKind == JsonValueKind.String ? Enum.Parse( type, je.GetString() ) : Enum.ToObject( type, je.GetInt32() );
			}
			if( type.IsPrimitive ) {
				return Convert.ChangeType( je.GetDouble(), type );
			}
			if( type == typeof( Vector3 ) ) {
				return new Vector3( (float)je[0].GetDouble(), (float)je[1].GetDouble(), (float)je[2].GetDouble() );
			}
			if( type == typeof( Color ) ) {
				return new Color( (float)je[0].GetDouble(), (float)je[1].GetDouble(), (float)je[2].GetDouble(), je.GetArrayLength() < 4 ? 1f : (float)je[3].GetDouble() );
			}
			if( typeof( Object ).IsAssignableFrom( type ) ) {
				return Load( je.GetString() );
			}
			if( type.IsArray ) {
				Array arr = Array.CreateInstance( type.GetElementType(), je.GetArrayLength() );
				for( int i = 0; i < arr.Length; i++ ) {
					arr.SetValue( toValue( je[i], type.GetElementType(), null ), i );
				}
				return arr;
			}
			if( typeof( IList ).IsAssignableFrom( type ) && type.IsGenericType ) {
				IList list = (IList)Activator.CreateInstance( type );
				foreach( JsonElement jeItem in je.EnumerateArray() ) {
					list.Add( toValue( jeItem, type.GetGenericArguments()[0], null ) );
				}
				return list;
			}
			object objValue = objCurrent ?? Activator.CreateInstance( type, true );
			setMembers( objValue, je );
			return objValue;
		}
	}
}
