# Stand-in for the store's server: JSON over HTTP GET on 127.0.0.1, from data.json beside it.
import base64, json, os, secrets, sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qsl

DATA = json.load(open(os.path.join(os.path.dirname(__file__), 'data.json'), encoding='utf-8'))
BLANK = base64.b64decode('R0lGODlhAQABAIAAAAAAAP///yH5BAEAAAAALAAAAAABAAEAAAIBRAA7')
TOKENS = {}


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        route, _, query = self.path.strip('/').partition('?')
        query = dict(parse_qsl(query))
        user = TOKENS.get(query.get('token'))
        assets = [item['image'] for item in DATA['goods'] + DATA['pavings']]
        if route == 'login':
            user = DATA['users'].get(query.get('account'))
            if user is None or user['password'] != query.get('password'):
                return self.send(errcode=1, errmsg='账号或密码错误')
            token = secrets.token_hex(16)
            TOKENS[token] = user
            return self.send(token=token)
        if user is None:
            return self.send(errcode=2, errmsg='请重新登录')
        if route == 'asset' and query.get('name') in assets:
            return self.send(BLANK)
        answers = {'store': user['store'], 'goods': {'data': DATA['goods']}, 'goods_classes': {'data': DATA['goods_classes']},
                   'favorites': {'data': [goods for goods in DATA['goods'] if goods['goods_name'] in user['favorites']]}, 'assets': {'data': assets}}
        self.send(**answers[route])

    def send(self, body=None, **fields):
        body = body or json.dumps(dict({'errcode': 0, 'errmsg': ''}, **fields)).encode()
        self.send_response(200)
        self.end_headers()
        self.wfile.write(body)


ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1]) if len(sys.argv) > 1 else 8765), Handler).serve_forever()
