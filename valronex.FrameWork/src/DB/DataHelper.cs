/*
 * Copies the first row of a news article reader into a NewsViewProviders, leaving the reader open
 * for the caller to close.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using valronex.FrameWork;
using valronex.FrameWork.Providers;

namespace valronex.FrameWork.DB {

    public class DataHelper {
        public DataHelper() {
        }

        public static NewsViewProviders LoadNewsView( IDataReader reader ) {
            NewsViewProviders model = new NewsViewProviders();
            // With no row, the model keeps its defaults: null strings, zero type ID and
            // DateTime.MinValue.
            if( reader.Read() ) {
                model.newsContent = reader[ "newsContent" ] as string;
                model.newsTitle = reader[ "newsTitle" ] as string;
                model.newsPublisher = reader[ "newsPublisher" ] as string;
                model.newsFrom = reader[ "newsFrom" ] as string;
                // Direct casts throw on DBNull, while the as-string reads above turn DBNull into
                // null.
                model.newsPubTime = (DateTime)reader[ "newsPubTime" ];
                model.newsTypeID = (int)reader[ "newsTypeID" ];
                model.newsTypeName = reader[ "newsTypeName" ] as string;
            }
            return model;
        }

    }

}
