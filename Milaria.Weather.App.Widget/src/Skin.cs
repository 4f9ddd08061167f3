/*
 * Defines the display skins. Each Skin pairs an identifier stored in the settings with a localized
 * display name. The static constructor builds the three standard instances once, on first use of
 * the type, and lists them in Standards in the order sketch, aqua, pictogram; that is the order a
 * list bound to Standards shows. Other code compares the stored skin string against Name, so these
 * identifiers must match what is saved in the settings.
 */
using System.Collections.Generic;
using Milaria;
using Milaria.Weather.App.Widget.Properties;

namespace Milaria.Weather.App.Widget
{
    /* --------------------------------------------------------------------- */
    ///
    /// Skin
    /// 
    /// <summary>
    /// アプリケーションの表示スキンに関する情報を保持するためのクラスです。
    /// </summary>
    /// 
    /* --------------------------------------------------------------------- */
    public class Skin
    {
        /* ----------------------------------------------------------------- */
        ///
        /// Skin(static)
        /// 
        /// <summary>
        /// 静的なインスタンスを初期化します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        static Skin()
        {
            // Display names are read from the resources when the type is initialized, so they
            // follow the UI culture in effect when Skin is first used.
            Sketch     = new Skin("sketch",     Properties.Resources.DisplaySketch);
            Aqua       = new Skin("aqua",       Properties.Resources.DisplayAqua);
            Pictogram  = new Skin("pictogram",  Properties.Resources.DisplayPictogram);

            // Built after the three properties are assigned; reversing the order would fill the
            // list with nulls.
            Standards = new List<Skin>()
            {
                Sketch,
                Aqua,
                Pictogram,
            };
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Skin
        /// 
        /// <summary>
        /// インスタンスを初期化します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public Skin(string name, string display)
        {
            // The constructor is public, so further skins can be created, but only the three
            // static ones appear in Standards.
            Name        = name;
            DisplayName = display;
        }

        /* ----------------------------------------------------------------- */
        ///
        /// Sketch
        /// 
        /// <summary>
        /// 線画パターンのインスタンスを取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public static Skin Sketch { get; }

        /* ----------------------------------------------------------------- */
        ///
        /// Aqua
        /// 
        /// <summary>
        /// アクアパターンのインスタンスを取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public static Skin Aqua { get; }

        /* ----------------------------------------------------------------- */
        ///
        /// Pictogram
        /// 
        /// <summary>
        /// ピクトグラムパターンのインスタンスを取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public static Skin Pictogram { get; }

        /* ----------------------------------------------------------------- */
        ///
        /// Standards
        /// 
        /// <summary>
        /// 標準パターンの列挙を取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public static IEnumerable<Skin> Standards { get; }

        /* ----------------------------------------------------------------- */
        ///
        /// Name
        /// 
        /// <summary>
        /// 名称を取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public string Name { get; }

        /* ----------------------------------------------------------------- */
        ///
        /// DisplayName
        /// 
        /// <summary>
        /// 表示用の名称を取得します。
        /// </summary>
        /// 
        /* ----------------------------------------------------------------- */
        public string DisplayName { get; }
    }
}
